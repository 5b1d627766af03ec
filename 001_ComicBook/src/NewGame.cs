using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ALVITIA.Apex.ColdGUI;


/// <summary>
/// Creates new game and handles first menu stuff
/// </summary>
public class NewGame : MonoBehaviour {
    public MainMenu menuRef;
	public GameObject boy;
	public GameObject girl;
	public GameObject[] platforms;

	public Vector3[] startingPoints;
	public Vector3[] endingPoints;
	//textures that we will send to boy and girl character. we send 3 instands of one because they have specific textures, but they can contain different ones also. index 1 boy imdex2 glrl
	public Texture[] girlTextures;
	public Texture[] boyTextures;

	//contains new game interface but we use this as bounds. for resolution
	public GUIGroup bottomBar;
	//gui root
	public GUIGroup newGameGUIGrp;
	//gui buttons
	public GUIButton backBtn;
	public GUIButton startBtn;

	//gui textfields user has to stype in
	public GUITextField nameText;
	public GUITextField nickText;
	//top bqr we updete for resolutions but we dont need the reference
	public GUIGroup topBar;
	//asrrows that point to the tewxtfields if no values are submited by user
	public GUIImage nameArrow;
	public GUIImage nickArrow;

	//array with butons for girl texture packs
	public GUIButton[] girlButtons;
	//array with butons  for boy texture packs
	public GUIButton[] boyButton;

	//references to girl and boy so we can adjsut animations
	public GameObject boyAnim;
	public GameObject girlAnim;

	//state holders for the currently chosen outfit to send to ingame character
	public int currentOutfitBoy;
	public int currentOutfitGirl;
	public AudioClip clickSound;
	//creates a new game, muist be called when we ewnt thorough the menu and click on new game we can than probably create new gameplayer and new whole thing


	void playSound(){
		audio.volume = SaveManager.Instance.EffectVolume;
		audio.Play();
	}

	void Start(){
		//setting animation feeds
		boyAnim.animation["Idle"].wrapMode = WrapMode.Loop;
		girlAnim.animation["Idle"].wrapMode = WrapMode.Loop;
		//cloning texture array from starting meny into player stats
		PlayerStats.getInstance().girlTextures = girlTextures.Clone() as Texture[];
		PlayerStats.getInstance().boyTextures = boyTextures.Clone() as Texture[];



		//register delegates to gui componests
		backBtn.ButtonDelegate += backFromNewGame;
		startBtn.ButtonDelegate += startGameClick;
		nameText.InputDelegate += userInputName;
		nickText.InputDelegate += userInputNick;

		//register click delegates for all pack buttons girl and boy and give 0-1-2-3 name
		for(int z = 0;z < 4;++z){
			girlButtons[z].ButtonDelegate += girlOutfitClick;
			boyButton[z].ButtonDelegate += boyOutfitClick;
		}

		//registr delegate to update gui
		Resolutions.instance.ResolutionUpdate += updatePosition;
		

	}

	void userInputName(IGUIComponent sender,string data){
		nameArrow.Visible = false;
	}

	void boyOutfitClick(IGUIComponent sender){
		playSound();
		GUIButton btn = (sender as GUIButton);
		// -1 marks a sender that is not in the array. That case throws instead of picking an
		// outfit.
		int col = -1;
		for(int y =0;y<4;++y){
			 if(boyButton[y] == btn){
				col = y;
				break;
			}
		}
		if(col == -1){
			throw new System.Exception("Something went wrong when user clicked button");
		}else{
			currentOutfitBoy = col;
			boy.renderer.material.mainTexture = boyTextures[col];
		}
	}

	void girlOutfitClick(IGUIComponent sender){
		playSound();
		GUIButton btn = (sender as GUIButton);
		int col = -1;
		for(int y =0;y<4;++y){
			if(girlButtons[y] == btn){
				col = y;
				break;
			}
		}
		if(col == -1){
			throw new System.Exception("Something went wrong when user clicked button");
		}else{
			currentOutfitGirl = col;
			girl.renderer.material.mainTexture = girlTextures[col];
		}

	}

	void userInputNick(IGUIComponent sender,string data){
		nickArrow.Visible = false;
	}


	public void createGame(){
		//transition to misionserie

		Hashtable itweenParams = new Hashtable();
		itweenParams.Add("time",1.5f);
		itweenParams.Add("easetype",iTween.EaseType.linear);
		itweenParams.Add("oncompletetarget",gameObject);
		// Only the first platform's tween carries oncomplete, so platformsComplete runs once,
		// after that platform arrives.
		itweenParams.Add("position",endingPoints[0]);
		itweenParams.Add("oncomplete","platformsComplete");
		iTween.MoveTo(platforms[0],itweenParams);
		
		// The table is cloned so the second tween gets its own parameters. The first tween's
		// position and callback are removed before reuse.
		itweenParams = itweenParams.Clone() as Hashtable;
		itweenParams.Remove("position");
		itweenParams.Remove("oncomplete");

		itweenParams.Add("position",endingPoints[1]);
		iTween.MoveTo(platforms[1],itweenParams);
		nameArrow.Visible = false;
		nickArrow.Visible = false;
		// The fields and arrows are cleared each time, so a returning player starts from an empty
		// form.
		nameText.Text = string.Empty;
		nickText.Text = string.Empty;
		// Layout is applied with the current screen size directly, since no resolution event may
		// arrive while this screen opens.
		updatePosition((uint)Screen.width,(uint)Screen.height);
	}

	public void updatePosition(uint screenWidth,uint screenHeigth){
		newGameGUIGrp.Width = screenWidth;
		newGameGUIGrp.Height = screenHeigth;
		newGameGUIGrp.TranslateX =0;
		newGameGUIGrp.TranslateY =0;
		bottomBar.TranslateY = screenHeigth-bottomBar.AbsoluteHeight();
		bottomBar.TranslateX = (screenWidth/2)-(bottomBar.AbsoluteWidth()/2);
		topBar.TranslateY =0;
		topBar.TranslateX =(screenWidth/2)-(topBar.AbsoluteWidth()/2);
	}

	void platformsComplete(){
		newGameGUIGrp.Enabled = true;
		newGameGUIGrp.Visible = true;
	}

	void  backFromNewGame(IGUIComponent button){
		playSound();
		//go back to starting meny

		newGameGUIGrp.Enabled = false;
		newGameGUIGrp.Visible = false;

		Hashtable itweenParams = new Hashtable();
		itweenParams.Add("time",1.5f);
		itweenParams.Add("easetype",iTween.EaseType.linear);
		itweenParams.Add("oncompletetarget",gameObject);
		itweenParams.Add("position",startingPoints[0]);
		iTween.MoveTo(platforms[0],itweenParams);
		
		// Here oncomplete was never set, so neither return tween calls platformsComplete.
		itweenParams = itweenParams.Clone() as Hashtable;
		itweenParams.Remove("position");
		itweenParams.Add("position",startingPoints[1]);
		iTween.MoveTo(platforms[1],itweenParams);
		
		//swicthing screens
		menuRef.show();
	}

	void  startGameClick(IGUIComponent button){
		playSound();
		//some checks
		bool stop = false;

		//if user didnt submit name show name arrow and stop
		if(nameText.Text == string.Empty||nameText.Text==" "){
			stop = true;
			nameArrow.Visible = true;
		}
		//if user didnt submit nick show nick  arrow and stop
		if(nickText.Text == string.Empty|| nickText.Text == " "){
			stop = true;
			nickArrow.Visible = true;
		}
		
		// Both checks run before returning, so both arrows can show at once.
		if(stop){
			return;
		}
		//save the values for playerstats
		PlayerStats.getInstance().nick = nickText.Text;
		PlayerStats.getInstance().name = nameText.Text;

		//we send these textures to the characters. it is one instanse per character (girl,boy)
		// if user changed he sik one 
		PlayerStats.getInstance().texturePackBoy = currentOutfitBoy;
		PlayerStats.getInstance().texturePackGirl = currentOutfitGirl;

		//id is unique per game
		PlayerStats.getInstance().generateID();
		Application.LoadLevel("mission_0");
	}
}
