using UnityEngine;
using ALVITIA.Apex.ColdGUI;
/// <summary>
/// This is the main script for the gui that has to do with mission. It conains behaviors needed fro the bottom part when beeing in mission a, btm buttons and score info
/// </summary>
public class MissionGUIRoot : MonoBehaviour {
	//reference to the group that has gui intedividual for the mission
	public GUIGroup scoreGroup;
	//group that contains buttons located at top
	public GUIGroup topBtnGrp;
	//group that contains buttons located at bottom left
	public GUIGroup lowerLeftBtnGtp;
	//normal textures to the buttons for the character. we define them in arays to reference them gausug our texturepack for each character from 0-3
	public Texture2D[] boyBtnTexturesNormal;
	public Texture2D[] girlBtnTexturesNormal;
	//hover textures to the buttons for the character. we define them in arays to reference them gausug our texturepack for each character from 0-3
	public Texture2D[] boyBtnTexturesHover;
	public Texture2D[] girlBtnTexturesHover;
	//skins we will dinamically alter and use to have game textures, we do this so we can have textures for sll packs on bouttons
	public GUISkin boySkin;
	public GUISkin girlSkin;
	//btn that swicthes to girl controll for user
	public GUIButton girlButton;
	//btn that swicthes to boy controll for user
	public GUIButton boyButton;
	//a reference to show ingame menu
	public GUIButton showMenu;
	//show tip btn
	public GUIButton showTipBtn;
	public InGameMenu menuRef;
	
	//refresence to the score label so we can update it and it will appeawr on gui
	public GUILabel scoreLabel;

	//member that holds reference to object holding this script
	private GUIRoot myRoot;

	//singleton refferences
	private static MissionGUIRoot _Instance;

	public static MissionGUIRoot Instance{
		get{
			return _Instance;
		}
	}

	void Awake(){
		//set singleton
		_Instance = this;
		myRoot = GetComponent<GUIRoot>();
	}
    /// <summary>
    /// We get state from player stats to see which texture pack we have and set the btns 
    /// </summary>
	void Start () {

		// Copies of the skins are made for each mission, so setting pack textures never alters a
		// shared skin asset.
		boySkin = Instantiate(boySkin) as GUISkin;
		girlSkin = Instantiate(girlSkin) as GUISkin;


		//set the textures from the chosen texture packs
		boySkin.button.normal.background = boyBtnTexturesNormal[PlayerStats.getInstance().texturePackBoy];
		boySkin.button.hover.background = boyBtnTexturesHover[PlayerStats.getInstance().texturePackBoy];
		girlSkin.button.normal.background = girlBtnTexturesNormal[PlayerStats.getInstance().texturePackGirl];
		girlSkin.button.hover.background = girlBtnTexturesHover[PlayerStats.getInstance().texturePackGirl];

		//set skins in gui objects
		girlButton.Skin = girlSkin;
		boyButton.Skin = boySkin;

		//register listeners for button events
		girlButton.ButtonDelegate += clickGirl;
		boyButton.ButtonDelegate += clickBoy;
		showMenu.ButtonDelegate += showMenuClick;
		showTipBtn.ButtonDelegate += showTip;
        //register delegate to update gui when screen size gets updatec
        Resolutions.instance.ResolutionUpdate += updatePosition;
        // The resolution change is dispatched straight away, so the layout is applied on mission
        // start and not only after the screen changes.
        Resolutions.instance.dispatchResChange();

	}

	void showTip(IGUIComponent sender){
		// Help only opens when the menu state is 0, so a tip cannot stack over an open menu.
		if(menuRef.MenuState == 0){
		menuRef.showHelp();
		}
	}

	void showMenuClick(IGUIComponent sender){
		if(InGameMenu.menuEnabled){
			menuRef.showMenu();
		}
	}

	/// <summary>
	/// the user clicks the girl icon, so the mission should stop and we should show girl icon 
	/// </summary>
	/// <param name="sneder">Sneder.</param>
	public void clickGirl(IGUIComponent sneder){
		// Switching is only allowed while the active character is grounded. A click made in
		// mid-air is ignored rather than queued.
		if(DataMissions.Instance.activCharacter.GetComponent<CharacterController>().isGrounded){
		CharacterManager.Instance.SwitchCharacter(CharacterManager.Character.Girl);
		}
	}
	/// <summary>
	/// The user clicks th boy icon, we stop and change character, swicthing animations so user now sees boy
	/// </summary>
	public void clickBoy(IGUIComponent sender){
		if(DataMissions.Instance.activCharacter.GetComponent<CharacterController>().isGrounded){
		CharacterManager.Instance.SwitchCharacter(CharacterManager.Character.Boy);
		}
	}

    /// <summary>
    /// Updates the gui position. also has to turn fullscreen off then on because the alighment utility breaks when widht or heigth of root is updated
    /// </summary>
    /// <param name="screenWidth">Screen width.</param>
    /// <param name="screenHeigth">Screen heigth.</param>
    public void updatePosition(uint screenWidth, uint screenHeigth)
    {
	//fullscreen turn off than on cause it ill break
	myRoot.UsingFullScreen = false;
		// The root's fullscreen is switched off and then on to force its alignment to be
		// recomputed for the new size.
		myRoot.UsingFullScreen = true;

		// This centres the score group horizontally at the top. Below, the top buttons are pushed
		// to the right edge and the lower-left buttons sit on the bottom edge.
		scoreGroup.TranslateX = (screenWidth/2)-(scoreGroup.AbsoluteWidth()/2);
		scoreGroup.TranslateY = 0;
		topBtnGrp.TranslateY = 0;
		topBtnGrp.TranslateX = screenWidth-topBtnGrp.AbsoluteWidth();
		lowerLeftBtnGtp.TranslateX = 0;
		lowerLeftBtnGtp.TranslateY = screenHeigth-lowerLeftBtnGtp.AbsoluteHeight();

	}

	/// <summary>
	/// Enables or disables the character swithc buttons 
	/// </summary>
	public void setEnabled(bool val){
		boyButton.Enabled = val;
		girlButton.Enabled = val;
	}
	/// <summary>
	/// Enables or disables the character swithc buttons for a specific character
	/// </summary>
	public void setEnabled(bool val,CharacterManager.Character character){
		// Any character other than Boy or Girl leaves both buttons unchanged.
		if(character == CharacterManager.Character.Boy){
			boyButton.Enabled = val;
		}
		if(character == CharacterManager.Character.Girl){
			girlButton.Enabled = val;
		}
	}
	/// <summary>
	/// Sets whole gui visible or not visibvle
	/// </summary>
	public void setVisisble(bool val){
		myRoot.Visible = val;
	}

	/// <summary>
	/// CAll every frame to update gui scoirelabel
	/// </summary>
	public void Update(){
		// The label text is rebuilt every frame, so the score shown never lags more than one frame
		// behind PlayerStats.
		scoreLabel.Text = "Score: "+PlayerStats.getInstance().points.ToString();	


	}
}
