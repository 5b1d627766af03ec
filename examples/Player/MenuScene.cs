// The "menu" scene (build index 0): the main menu, settings with the resolution list, the load
// list, the new-game screens with the platforms and the boy and girl previews, and the message box.
// Only the objects, names, tags and fields the scripts look up or are given; art and sound are blank
// placeholders. SoftSecurity is left out: the launch gate is tested on its own.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class MenuScene
{
	public static void Build()
	{
		SceneParts.Camera();
		GameObject music = new GameObject("Music");
		music.tag = "sBackground";
		AudioSource background = music.AddComponent<AudioSource>();
		background.clip = Scenes.Clip("menu_music", 60f);
		background.loop = true;
		background.Play();

		// Start runs in this order. The message box first: MainMenu may ask it to confirm the
		// resolution. NewGame before MainMenu: its Start makes the PlayerStats that MainMenu resets.
		MsgBox msgBox = SceneParts.MessageBox();
		GameObject creator = new GameObject("NewGame");
		NewGame newGame = creator.AddComponent<NewGame>();

		// Main menu, settings and load list.
		GameObject menuObject = new GameObject("MainMenu");
		GUIRoot menuRoot = menuObject.AddComponent<GUIRoot>();
		MainMenu menu = menuObject.AddComponent<MainMenu>();
		SettingsManager settings = menuObject.AddComponent<SettingsManager>();
		menu.mainMenuRoot = menuRoot;
		menuRoot.Skin = SceneParts.Skin();
		menu.clickSound = Scenes.Clip("click");
		menu.noResume = Scenes.Image("no_resume");
		GUIGroup main = menu.mainMenuGrp = Gui.Add<GUIGroup>(menuRoot, "MainMenuGrp", 0, 0, 300, 300);
		menu.newGameBtn = Gui.Button(main, "NewGameBtn", "New game", 50, 0);
		menu.resumeBtn = Gui.Button(main, "ResumeBtn", "Resume", 50, 50);
		menu.showLoadBtn = Gui.Button(main, "LoadBtn", "Load game", 50, 100);
		menu.settingsBtn = Gui.Button(main, "SettingsBtn", "Settings", 50, 150);
		menu.highScore = Gui.Button(main, "HighScoreBtn", "High scores", 50, 200);
		menu.exitBtn = Gui.Button(main, "ExitBtn", "Exit", 50, 250);

		menu.settingsGrp = SceneParts.Settings(menuRoot, settings);

		GUIGroup load = menu.loadGrp = Gui.Hidden(Gui.Add<GUIGroup>(menuRoot, "LoadGrp", 0, 0, 400, 440));
		LoadGame loadGame = load.gameObject.AddComponent<LoadGame>();
		load.gameObject.AddComponent<AudioSource>().clip = menu.clickSound;
		loadGame.saveSlots = SceneParts.Slots(load, out menu.loadBackBtn);

		GUIRoot resolutionRoot = menu.resolutionRoot = Gui.Root("ResolutionRoot");
		menu.resolutionGrp = SceneParts.ResolutionList(resolutionRoot, settings).GetComponent<GUIGroup>();

		// New game: the platforms slide in, then the name form and the outfit buttons show.
		menu.gameCreator = newGame;
		creator.AddComponent<AudioSource>().clip = menu.clickSound;
		newGame.menuRef = menu;
		newGame.clickSound = menu.clickSound;
		newGame.platforms = new[] { new GameObject("PlatformBoy"), new GameObject("PlatformGirl") };
		newGame.startingPoints = new[] { new Vector3(-10, 0, 0), new Vector3(10, 0, 0) };
		newGame.endingPoints = new[] { new Vector3(-2, 0, 0), new Vector3(2, 0, 0) };
		newGame.platforms[0].transform.position = newGame.startingPoints[0];
		newGame.platforms[1].transform.position = newGame.startingPoints[1];
		newGame.boy = Preview("Boy", newGame.platforms[0]);
		newGame.girl = Preview("Girl", newGame.platforms[1]);
		newGame.boyAnim = newGame.boy;
		newGame.girlAnim = newGame.girl;
		newGame.boyTextures = new Texture[4];
		newGame.girlTextures = new Texture[4];
		for (int i = 0; i < 4; i++) {
			newGame.boyTextures[i] = Scenes.Image("boy_outfit_" + (i + 1));
			newGame.girlTextures[i] = Scenes.Image("girl_outfit_" + (i + 1));
		}

		GUIRoot newGameRoot = Gui.Root("NewGameRoot");
		GUIGroup form = newGame.newGameGUIGrp = Gui.Hidden(Gui.Add<GUIGroup>(newGameRoot, "NewGameGrp", 0, 0, 1024, 768));
		GUIGroup top = newGame.topBar = Gui.Add<GUIGroup>(form, "TopBar", 0, 0, 700, 100);
		Gui.Label(top, "Name", 0, 10, 100);
		newGame.nameText = Gui.Add<GUITextField>(top, "NameText", 100, 10, 200, 30);
		newGame.nameArrow = Arrow(top, "NameArrow", 305, 10);
		Gui.Label(top, "Nickname", 350, 10, 100);
		newGame.nickText = Gui.Add<GUITextField>(top, "NickText", 450, 10, 200, 30);
		newGame.nickArrow = Arrow(top, "NickArrow", 655, 10);
		GUIGroup bottom = newGame.bottomBar = Gui.Add<GUIGroup>(form, "BottomBar", 0, 0, 900, 130);
		newGame.boyButton = new GUIButton[4];
		newGame.girlButtons = new GUIButton[4];
		for (int i = 0; i < 4; i++) {
			newGame.boyButton[i] = Gui.Button(bottom, "BoyOutfit" + (i + 1), "Boy " + (i + 1), 100 * i, 0, 90);
			newGame.girlButtons[i] = Gui.Button(bottom, "GirlOutfit" + (i + 1), "Girl " + (i + 1), 500 + 100 * i, 0, 90);
		}
		newGame.backBtn = Gui.Button(bottom, "BackBtn", "Back", 200, 80);
		newGame.startBtn = Gui.Button(bottom, "StartBtn", "Start", 500, 80);

		msgBox.otherGUIRoots = new[] { menuRoot, resolutionRoot, newGameRoot };
	}

	static GUIImage Arrow(GUIGroup parent, string name, float x, float y)
	{
		GUIImage arrow = Gui.Add<GUIImage>(parent, name, x, y, 40, 30);
		arrow.Source = Scenes.Image("arrow");
		arrow.Visible = false;
		return arrow;
	}

	/// <summary>A character preview standing on its platform, with its outfit and idle animation.</summary>
	static GameObject Preview(string name, GameObject platform)
	{
		GameObject character = new GameObject(name, typeof(MeshRenderer), typeof(Animation));
		character.transform.parent = platform.transform;
		character.transform.localPosition = Vector3.zero;
		return character;
	}
}
