using UnityEngine;
using ALVITIA.Apex.ColdGUI;

/// <summary>
/// This is the main class behind the main menu ufnctionality
/// </summary>
public class MainMenu : MonoBehaviour {
	//refences to the main clips
	public GUIRoot mainMenuRoot;
	public GUIGroup mainMenuGrp;
	public NewGame gameCreator;
	public GUIGroup settingsGrp;
	public GUIGroup resolutionGrp;
	public GUIRoot resolutionRoot;
	public Texture2D noResume;
	//references to main menu buttons
	public GUIButton newGameBtn;
	public GUIButton settingsBtn;
	public GUIButton resumeBtn;
	public GUIButton highScore;
	public GUIButton showLoadBtn;
	public GUIButton exitBtn;
	public GUIButton loadBackBtn;
	public GUIGroup loadGrp;
	private  SettingsManager manager;
	public AudioClip clickSound;

	void Awake(){
		// The AudioSource is added in Awake so that playSound has a source to play from on the
		// very first click.
		gameObject.AddComponent<AudioSource>().clip = clickSound;

	}

	void Start () {
		PlayerStats.reset(); //reset playerstats 

		//register resolution object to get signal 
		Resolutions.instance.ResolutionUpdate += updatePositions;
		manager = gameObject.GetComponent<SettingsManager>();
		manager.initResolution(); //make sure we set the screen sizes and update

		mainMenuRoot.UsingFullScreen = false;
		newGameBtn.ButtonDelegate += newGameClick; //register click delegate 
		settingsBtn.ButtonDelegate += settingsClick; //register click delegate 
		exitBtn.ButtonDelegate += exitClick; //register click delegate 
		// A result of -1 from getLastSave means there is no save. The resume button then never
		// gets a click handler and only looks inactive.
		if(SaveManager.Instance.getLastSave() == -1){ //no savegame
			// The skin is cloned before it is edited so that the shared skin asset keeps its
			// textures. Only this button loses its hover and pressed look.
			resumeBtn.Skin = Instantiate(resumeBtn.Skin) as GUISkin;
			resumeBtn.Skin.button.normal.background = noResume;
			resumeBtn.Skin.button.hover.background = noResume;
			resumeBtn.Skin.button.active.background = noResume;
			// Hover and active text reuse the normal colour, so the button gives no visual
			// feedback at all.
			resumeBtn.Skin.button.hover.textColor = resumeBtn.Skin.button.normal.textColor;
			resumeBtn.Skin.button.active.textColor = resumeBtn.Skin.button.normal.textColor;

		}else{
			resumeBtn.ButtonDelegate += resumeGame; //register click delegate 
		}
		loadBackBtn.ButtonDelegate += loadBack; //register click delegate 
		highScore.ButtonDelegate += scoreClick; //register click delegate 
		showLoadBtn.ButtonDelegate += showLoad; //register click delegate 
		SaveManager.Instance.SettingsChangeDelegates += soundChange;

	}
	/// <summary>
	/// User clicks back from loading
	/// </summary>
	void loadBack(IGUIComponent sender){
		playSound();
		// Lowercase enabled stops Unity updates, and Enabled stops user input. Both are cleared
		// along with Visible so the hidden group neither draws nor reacts.
		loadGrp.enabled = false;
		loadGrp.Enabled = false;
		loadGrp.Visible = false;
		show();
	}

	/// <summary>
	/// User clicks to see score.
	/// </summary>
	void scoreClick(IGUIComponent sender){
		playSound();
		Application.OpenURL("http://scores.example/score/index.php?soft=92");
	}

	/// <summary>
	/// User wants to resume from last save game
	/// </summary>
	void resumeGame(IGUIComponent sender){
		//load latest save
		SaveManager.Instance.load(SaveManager.Instance.getLastSave());
	}
	

	/// <summary>
	/// User wants ot start a new game
	/// </summary>
	void newGameClick(IGUIComponent sender){
		playSound();
		gameCreator.createGame();
		hide();
	}

	/// <summary>
	/// User wants to access the setting sctreen
	/// </summary>
	void settingsClick (IGUIComponent sender){
		playSound();
		settingsGrp.Enabled = true;
		settingsGrp.enabled = true;
		settingsGrp.Visible = true;
		resolutionGrp.enabled = true;
		resolutionGrp.Enabled = true;
		resolutionGrp.Visible = true;
		hide();
		// This runs after the settings groups are switched on, so the window it fills is already
		// active.
		manager.initSettingsWindow();
	}
	/// <summary>
	/// button for save games
	/// </summary>
	void showLoad(IGUIComponent sender){
		playSound();
		hide();
		loadGrp.enabled = true;
		loadGrp.Enabled = true;
		loadGrp.Visible = true;
	}
    /// <summary>
    /// Updates the positions.
    /// </summary>
	public void updatePositions(uint screenWidth,uint screenHeigth){
		mainMenuRoot.Width = screenWidth;
		mainMenuRoot.Height = screenHeigth;
		// This centres the group. For a 1280 wide screen and a 400 wide group, TranslateX is 640 -
		// 200 = 440.
		mainMenuGrp.TranslateX = (screenWidth/2)-(mainMenuGrp.AbsoluteWidth()/2);
		mainMenuGrp.TranslateY = (screenHeigth/2)-(mainMenuGrp.AbsoluteHeight()/2);

		settingsGrp.TranslateX = (screenWidth/2)-(settingsGrp.AbsoluteWidth()/2);
		settingsGrp.TranslateY = (screenHeigth/2)-(settingsGrp.AbsoluteHeight()/2);
		resolutionRoot.Width = screenWidth;
		resolutionRoot.Height = screenHeigth;
		//hardcoded might change
		resolutionGrp.TranslateX =settingsGrp.TranslateX+37.29369f;
		resolutionGrp.TranslateY = settingsGrp.TranslateY+141.3214f;
		loadGrp.TranslateX = (screenWidth/2)-(loadGrp.AbsoluteWidth()/2);
		loadGrp.TranslateY = (screenHeigth/2)-(loadGrp.AbsoluteHeight()/2);
	}
	/// <summary>
	/// User clicks back from settings menu
	/// </summary>
	void hideSettings(){
		playSound();
		settingsGrp.Enabled = false;
		settingsGrp.enabled = false;
		settingsGrp.Visible = false;
		resolutionGrp.enabled = false;
		resolutionGrp.Enabled = false;
		resolutionGrp.Visible = false;
		show();

	}
	/// <summary>
	/// Hide main menu root.
	/// </summary>
	public void hide(){
		//removr from screen
		mainMenuGrp.Visible = false;
		//dont update anymore
		mainMenuGrp.enabled = false;
		//dont recieve input from user anymore
		mainMenuGrp.Enabled = false;
	}

	public void show(){
		mainMenuGrp.Visible = true;
		mainMenuGrp.enabled = true;
		mainMenuGrp.Enabled = true;
	}
	
	/// <summary>
	/// Exit the game
	/// </summary>
	void exitClick (IGUIComponent sender){
		Application.Quit();
	}
	private void soundChange(){
		GameObject[] backs = GameObject.FindGameObjectsWithTag("sBackground");
		// Every object tagged sBackground needs an AudioSource, or the volume assignment fails.
		foreach(GameObject curent in backs){
			curent.audio.volume =  SaveManager.Instance.BackgroundVolume;
		}
	}

	// The menu's sounds go with its scene, so soundChange no longer listens for settings changes.
	void OnDestroy(){
		SaveManager.Instance.SettingsChangeDelegates -= soundChange;
	}

	private void playSound(){
		// The volume is read again on each click, so changes made in settings apply to the next
		// sound.
		audio.volume = SaveManager.Instance.EffectVolume;
		audio.Play();
	}
}
