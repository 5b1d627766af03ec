/*
 * Runs the HUD for one mission: a score label, a rocket life bar and a time indicator updated
 * every frame, plus buttons that open the pause menu or its help panel. Layout anchors each group
 * to a screen edge and is redone whenever Resolutions raises ResolutionUpdate.
 */
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public class M0Root : MonoBehaviour {
    public GUIGroup scoreGroup, rocketLifeG, fuelGroup, topBtnGrp;
    public M0_RTrigger rTrigger;
    public GUIImage lifeBar, indicator;
    public GUIButton showHelp, showMenu;
    public InGameMenu menuGrp;
    public GUILabel scoreLabel;
    /// <summary>
    /// Time when Start ran; the indicator measures elapsed time from this moment.
    /// </summary>
    private float sTime = 0;

    private GUIRoot myRoot;

    private void Start() {
        this.sTime = Time.time;
        this.myRoot = this.GetComponent<GUIRoot>();
        this.updatePosition((uint)Screen.width, (uint)Screen.height);
        Resolutions.instance.ResolutionUpdate += this.updatePosition;
        showMenu.ButtonDelegate += showMenuClick;
        showHelp.ButtonDelegate += showTip;
    }

    private void Update() {
    scoreLabel.Text = "Score: " + PlayerStats.getInstance().points.ToString();
    // lifeProc is treated as a percentage of a 104-pixel bar: 75.4 rounds to 75, giving a height
    // of 78.
    this.lifeBar.Height = Mathf.Round(this.rTrigger.lifeProc) * 104 / 100;

    float t = Time.time - this.sTime;
    // Runs from 100 to 0 over 180 seconds and goes negative after that; at 90 seconds the
    // indicator sits at 17 + 50 * 111 / 100 = 72.5.
    float proc = 100 - t * 100 / 180;
    this.indicator.TranslateX = 17 + proc * 111 / 100;
    }

    private void showTip(IGUIComponent sender) {
        // Help opens only while the pause menu is closed, the same rule InGameMenu applies to F1.
        if (menuGrp.MenuState == 0) {
            menuGrp.showHelp();
        }
    }

    private void showMenuClick(IGUIComponent sender) {
        if (InGameMenu.menuEnabled) {
            menuGrp.showMenu();
        }
    }

    public void updatePosition(uint screenWidth, uint screenHeigth) {
        this.myRoot.UsingFullScreen = false;
        this.myRoot.UsingFullScreen = true;
        // Score at top centre, rocket life at bottom left, fuel at bottom right, buttons at top
        // right.
        this.scoreGroup.TranslateX = screenWidth / 2 - this.scoreGroup.AbsoluteWidth() / 2;
        this.scoreGroup.TranslateY = 0;
        this.rocketLifeG.TranslateX = 0;
        this.rocketLifeG.TranslateY = screenHeigth - this.rocketLifeG.AbsoluteHeight();
        this.fuelGroup.TranslateX = screenWidth - this.fuelGroup.AbsoluteWidth();
        this.fuelGroup.TranslateY = screenHeigth - this.fuelGroup.AbsoluteHeight();
        this.topBtnGrp.TranslateY = 0;
        this.topBtnGrp.TranslateX = screenWidth - this.topBtnGrp.AbsoluteWidth();
    }


}
