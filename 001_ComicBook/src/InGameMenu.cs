/*
 * Runs the pause menu: Escape or the public showMenu opens it, and Escape again, the resume button
 * or the exit button close it or leave the game. Opening it freezes game time, blurs the main
 * camera, hides every root in otherRoots after saving its flags, and tells StateChange subscribers
 * the new state. Closing it reverses each of those steps. The buttons switch between the main,
 * settings, save and load panels. Each panel is shown or hidden by setting three flags together:
 * the Unity component's enabled and the GUI library's Enabled and Visible. updatePosition keeps
 * all panels centred whenever the screen size changes.
 */
using System;
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

public class InGameMenu : MonoBehaviour {
    /// <summary>
    /// Roots hidden while the menu is open; showMenu records each one's flags so that hideMenu can
    /// put them back as they were.
    /// </summary>
    public GUIRoot[] otherRoots;
    /// <summary>
    /// Static, so it is shared by every instance; while it is false, Escape does nothing and
    /// M0Root's menu button is ignored.
    /// </summary>
    private static bool _menuEnabled = true;
    /// <summary>
    /// 0 means the menu is closed and 1 means it is open; only showMenu and hideMenu write it.
    /// </summary>
    private uint state;
    public GUIGroup menuGrp, settingsGrp, resolutionGrp;
    public GUIRoot resolutionRoot;
    public GUIButton resumeBtn, showSettings, showLoadBtn,showSaveBtn;
    public GUIGroup loadGrp, saveGrp;
    public GUIButton saveBack, loadBack;
    public GUIButton exitBtn, closeHelp;
    public GUIGroup helpGrp;
    public AudioClip clickSound;
    private BlurEffect blur;
    private GUIRoot myRoot;
    private SettingsManager manager;

    /// <summary>
    /// Filled by showMenu with one entry per otherRoots element, in the same order, and read back
    /// by hideMenu.
    /// </summary>
    private RootState[] rStates;

    public static bool menuEnabled {
        get { return _menuEnabled; }
        set { _menuEnabled = value; }
    }

    public uint MenuState {
        get { return state; }
    }

    private void Awake(){
        // playSound later uses this AudioSource through gameObject.audio.
        this.gameObject.AddComponent<AudioSource>().clip = clickSound;
    }

    private void Start() {
        this.manager = this.gameObject.GetComponent<SettingsManager>();
        this.myRoot = this.gameObject.GetComponent<GUIRoot>();
        this.blur = Camera.mainCamera.GetComponent<BlurEffect>();
        if (this.blur == null) {
            // A BlurEffect is added if the camera has none, so blur is never null when showMenu
            // and hideMenu toggle it.
            this.blur = Camera.mainCamera.gameObject.AddComponent<BlurEffect>();
        }
        this.blur.enabled = false;
        // Lays out the panels for the current screen before they are first shown; later size
        // changes come through Resolutions' ResolutionUpdate or the width check in Update.
        this.updatePosition((uint)Screen.width, (uint)Screen.height);
        this.menuGrp.enabled = false;
        this.menuGrp.Enabled = false;
        this.menuGrp.Visible = false;
        this.resumeBtn.ButtonDelegate += resumeGame;
        this.showSettings.ButtonDelegate += showSettingsClick;
        this.showSaveBtn.ButtonDelegate += showSave;
        this.showLoadBtn.ButtonDelegate += showLoad;
        Resolutions.instance.ResolutionUpdate += this.updatePosition;
        this.saveBack.ButtonDelegate += saveBackClick;
        this.loadBack.ButtonDelegate += loadBackClick;
        this.exitBtn.ButtonDelegate += exitClick;
        this.closeHelp.ButtonDelegate += closeHelpClick;
    }

    private void closeHelpClick(IGUIComponent sender) {
        this.helpGrp.Visible = false;
        this.helpGrp.Enabled = false;
        this.helpGrp.enabled = false;
    }

    private void saveBackClick(IGUIComponent sender) {
        this.playSound();
        this.menuGrp.enabled = true;
        this.menuGrp.Enabled = true;
        this.menuGrp.Visible = true;
        this.saveGrp.enabled = false;
        this.saveGrp.Enabled = false;
        this.saveGrp.Visible = false;
    }

    private void loadBackClick(IGUIComponent sender) {
        this.playSound();
        this.menuGrp.enabled = true;
        this.menuGrp.Enabled = true;
        this.menuGrp.Visible = true;
        this.loadGrp.enabled = false;
        this.loadGrp.Enabled = false;
        this.loadGrp.Visible = false;
    }

    private void showLoad(IGUIComponent sender) {
        this.playSound();
        this.menuGrp.enabled = false;
        this.menuGrp.Enabled = false;
        this.menuGrp.Visible = false;
        this.loadGrp.enabled = true;
        this.loadGrp.Enabled = true;
        this.loadGrp.Visible = true;
        // Refreshes the slot labels each time the load panel opens, so saves made since Start
        // appear.
        this.gameObject.GetComponent<LoadGame>().updateSlots();
    }

    private void showSave(IGUIComponent sender) {
        this.playSound();
        this.menuGrp.enabled = false;
        this.menuGrp.Enabled = false;
        this.menuGrp.Visible = false;
        this.saveGrp.enabled = true;
        this.saveGrp.Enabled = true;
        this.saveGrp.Visible = true;
    }

    private void showSettingsClick(IGUIComponent sender) {
        this.playSound();
        this.menuGrp.enabled = false;
        this.menuGrp.Enabled = false;
        this.menuGrp.Visible = false;
        this.settingsGrp.Enabled = true;
        this.settingsGrp.enabled = true;
        this.settingsGrp.Visible = true;
        // The resolution panel lives under its own root and is placed inside the settings panel,
        // so it is shown and hidden together with settingsGrp.
        this.resolutionGrp.enabled = true;
        this.resolutionGrp.Enabled = true;
        this.resolutionGrp.Visible = true;
        this.manager.initSettingsWindow();
    }

    /// <summary>
    /// Besides closing the menu, it hides any sub-panel that could still be open, so the next
    /// Escape opens a clean main panel.
    /// </summary>
    private void resumeGame(IGUIComponent sender) {
        this.playSound();
        this.hideMenu();
        this.loadGrp.enabled = false;
        this.loadGrp.Enabled = false;
        this.loadGrp.Visible = false;
        this.saveGrp.enabled = false;
        this.saveGrp.Enabled = false;
        this.saveGrp.Visible = false;
        this.settingsGrp.Enabled = false;
        this.settingsGrp.enabled = false;
        this.settingsGrp.Visible = false;
        this.resolutionGrp.enabled = false;
        this.resolutionGrp.Enabled = false;
        this.resolutionGrp.Visible = false;
    }

    private void updatePosition(uint screenWidth, uint screenHeigth) {
        this.myRoot.Width = screenWidth;
        this.myRoot.Height = screenHeigth;
        // Centres each panel: on a 1280-pixel-wide screen, a 400-pixel-wide group gets TranslateX
        // = 640 - 200 = 440.
        this.menuGrp.TranslateX = screenWidth / 2 - this.menuGrp.AbsoluteWidth() / 2;
        this.menuGrp.TranslateY = screenHeigth / 2 - this.menuGrp.AbsoluteHeight() / 2;
        this.settingsGrp.TranslateX = screenWidth / 2 - this.settingsGrp.AbsoluteWidth() / 2;
        this.settingsGrp.TranslateY = screenHeigth / 2 - this.settingsGrp.AbsoluteHeight() / 2;
        this.resolutionRoot.Width = screenWidth;
        this.resolutionRoot.Height = screenHeigth;
        // Fixed offset from the settings panel's corner, so the resolution panel moves with it
        // rather than being centred on its own.
        this.resolutionGrp.TranslateX = this.settingsGrp.TranslateX + 37.29369f;
        this.resolutionGrp.TranslateY = this.settingsGrp.TranslateY + 141.3214f;
        this.loadGrp.TranslateX = screenWidth / 2 - this.loadGrp.AbsoluteWidth() / 2;
        this.loadGrp.TranslateY = screenHeigth / 2 - this.loadGrp.AbsoluteHeight() / 2;
        this.saveGrp.TranslateX = screenWidth / 2 - this.saveGrp.AbsoluteWidth() / 2;
        this.saveGrp.TranslateY = screenHeigth / 2 - this.saveGrp.AbsoluteHeight() / 2;
        this.helpGrp.TranslateX = screenWidth / 2 - this.helpGrp.AbsoluteWidth() / 2;
        // The help panel is centred horizontally only and sits a fixed 85 pixels from the top.
        this.helpGrp.TranslateY = 85;
    }

    private void Update() {
        // Escape toggles the menu; when closing, it also hides every sub-panel, just as resumeGame
        // does.
        if (menuEnabled && Input.GetKeyDown(KeyCode.Escape)) {
            if (this.state == 0) {
                showMenu();
            } else {
                this.loadGrp.enabled = false;
                this.loadGrp.Enabled = false;
                this.loadGrp.Visible = false;
                this.saveGrp.enabled = false;
                this.saveGrp.Enabled = false;
                this.saveGrp.Visible = false;
                this.settingsGrp.Enabled = false;
                this.settingsGrp.enabled = false;
                this.settingsGrp.Visible = false;
                this.resolutionGrp.enabled = false;
                this.resolutionGrp.Enabled = false;
                this.resolutionGrp.Visible = false;
                hideMenu();
            }
        }
        // F1 toggles help only while the menu is closed.
        if (this.state == 0 && Input.GetKeyDown(KeyCode.F1)) {
            this.showHelp();
        }
        // Only the width is compared; any mismatch re-lays-out everything using the current width
        // and height.
        if (this.myRoot.Width != Screen.width) {
            updatePosition((uint)Screen.width, (uint)Screen.height);
        }
    }

    public void showMenu() {
        this.helpGrp.Visible = false;
        this.helpGrp.Enabled  = false;
        this.helpGrp.enabled = false;
        Debug.Log("Showing Menu");
        this.state = 1;
        // A time scale of 0 stops time-based game motion; Update still runs, so Escape keeps
        // working while paused.
        Time.timeScale = 0;
        this.dispatch(this.state);
        this.menuGrp.enabled = true;
        this.menuGrp.Enabled = true;
        this.menuGrp.Visible = true;
        this.blur.enabled = true;
        // Saves each root's three flags before hiding it, so roots that were already hidden stay
        // hidden after the menu closes.
        this.rStates = new RootState[this.otherRoots.Length];
        for (int i = 0; i < this.otherRoots.Length; i++) {
            this.rStates[i] = new RootState(this.otherRoots[i].enabled, this.otherRoots[i].Enabled, this.otherRoots[i].Visible);
            this.otherRoots[i].enabled = false;
            this.otherRoots[i].Enabled = false;
            this.otherRoots[i].Visible = false;
        }

        // The third-person camera is turned off while paused in every level except mission_0.
        if (Application.loadedLevelName != "mission_0") {
            TP_Camera.Instance.enabled = false;
        }
        
    }

    private void hideSettings() {
        this.playSound();
        this.menuGrp.enabled = true;
        this.menuGrp.Enabled = true;
        this.menuGrp.Visible = true;
        this.settingsGrp.Enabled = false;
        this.settingsGrp.enabled = false;
        this.settingsGrp.Visible = false;
        this.resolutionGrp.enabled = false;
        this.resolutionGrp.Enabled = false;
        this.resolutionGrp.Visible = false;

    }

    /// <summary>
    /// Must follow a showMenu call, because the restore loop reads rStates, which only showMenu
    /// creates.
    /// </summary>
    private void hideMenu() {
        Debug.Log("Hideing Menu");
        this.state = 0;
        Time.timeScale = 1;
        this.dispatch(this.state);
        this.menuGrp.enabled = false;
        this.menuGrp.Enabled = false;
        this.menuGrp.Visible = false;
        this.blur.enabled = false;
        // Restores each root from the entry saved at the same index.
        for (int i = 0; i < this.otherRoots.Length; i++) {
            this.otherRoots[i].enabled = this.rStates[i].enabled;
            this.otherRoots[i].Enabled = this.rStates[i].Enabled;
            this.otherRoots[i].Visible = this.rStates[i].Visble;
        }

        if (Application.loadedLevelName != "mission_0") {
            TP_Camera.Instance.enabled = true;
        }
    }

    public delegate void MenuStateChange(uint status);

    public event MenuStateChange StateChange;

    /// <summary>
    /// If nothing is subscribed, invoking the event throws; any exception, including that one or
    /// one from a handler, is caught, so the state change goes ahead.
    /// </summary>
    private void dispatch(uint state) {
        try {
            this.StateChange(state);
        } catch (Exception e) {
        }
    }

    private void exitClick(IGUIComponent sender) {
        Application.Quit();
    }

    /// <summary>
    /// Snapshot of one root's three flags, in the order component enabled, GUI Enabled, Visible.
    /// </summary>
    private struct RootState {
        public bool enabled;
        public bool Enabled;
        public bool Visble;

        public RootState(bool e, bool E, bool V) {
            this.enabled = e;
            this.Enabled = E;
            this.Visble = V;
        }
    }

    private void playSound() {
        // The volume is read from SaveManager on every click, so a changed effect volume applies
        // to the next click.
        this.gameObject.audio.volume = SaveManager.Instance.EffectVolume;
        this.gameObject.audio.Play();
    }

    public void showHelp() {
        // Each flag is flipped on its own, so a shown help panel is hidden and a hidden one is
        // shown.
        this.helpGrp.Visible = !this.helpGrp.Visible;
        this.helpGrp.Enabled = !this.helpGrp.Enabled;
        this.helpGrp.enabled = !this.helpGrp.enabled;
    }
}
