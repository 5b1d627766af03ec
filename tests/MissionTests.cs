// What every mission scene shares, in a mission scene as the Player sets it up: saving from the
// pause menu, the scene start, the pause menu, the HUD, the fades and the help texts.
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>The label of a slot button (the autosave and a slot saved in the same minute read alike).</summary>
	static string SlotLabel(string group, int slot)
	{
		// Slot buttons live under InGameMenuRoot, in SaveGrp for saving and LoadGrp for loading,
		// named saveSlot plus the slot number.
		return GameObject.Find("InGameMenuRoot/" + group + "/saveSlot" + slot).GetComponent<GUIButton>().Label;
	}

	[Fact]
	public void SavingWritesAFreeSlotAtOnceAndAsksBeforeOverwritingAUsedOne()
	{
		Game.NewMission(2);
		PlayerStats.getInstance().points = 70;
		Host.Press(KeyCode.Escape); Host.Run(0.2f);
		Game.Click("Save game");
		// A click on a free slot writes it with no question asked; the label and the file read
		// both expect that click to have gone to slot 9.
		Game.Click("Empty");

		Assert.StartsWith("Mission 2 - ", SlotLabel("SaveGrp", 9));
		Assert.Equal(70f, new SaveFile("slot9", false).getValueAsFloat("points"));

		PlayerStats.getInstance().points = 90;
		GUIButton slot9 = GameObject.Find("InGameMenuRoot/SaveGrp/saveSlot9").GetComponent<GUIButton>();
		// Slot 9 is now labelled with a mission and date, so it is clicked at its screen position;
		// the file keeps 70 until Yes confirms the overwrite.
		Host.Click(slot9.screenX + 10, slot9.screenY + 10);
		Host.Run(0.2f);
		Assert.True(Game.Shows("Are you sure you want to overwrite the current save?"));
		Assert.Equal(70f, new SaveFile("slot9", false).getValueAsFloat("points"));
		Game.Click("Yes");
		Assert.Equal(90f, new SaveFile("slot9", false).getValueAsFloat("points"));
	}

	[Fact]
	public void SceneStartAutosavesPostsTheScoreAndPicksTheQuality()
	{
		Game.NewHome();
		PlayerStats.getInstance().name = "Ada";
		PlayerStats.getInstance().points = 50;
		// Loading a mission posts the name and score, autosaves into slot 10, makes slot 10 the
		// last save and keeps deferred lighting at the default quality.
		string post = Game.ScorePost(() => Game.Load("mission_3"));

		Assert.EndsWith("name=Ada&uName=&points=50", post);
		Assert.Equal("mission_3", new SaveFile("slot10", false).getValueAsText("mission"));
		Assert.Equal(10, SaveManager.Instance.getLastSave());
		Assert.Equal(RenderingPath.DeferredLighting, Camera.main.renderingPath);

		string device = SystemInfo.graphicsDeviceName;
		// With this device name the load picks Low quality, vertex-lit rendering and no dust
		// particles; the finally block restores the device name for later tests.
		SystemInfo.graphicsDeviceName = "Intel(R) HD Graphics";
		try {
			Game.Load("mission_3");
		}
		finally {
			SystemInfo.graphicsDeviceName = device;
		}
		Assert.Equal(SaveManager.QualityL.Low, SaveManager.Instance.quality);
		Assert.Equal(RenderingPath.VertexLit, Camera.main.renderingPath);
		Assert.False(GameObject.Find("ParticleEffects/Dust").GetComponent<ParticleRenderer>().enabled);
	}

	[Fact]
	public void EscapePausesAndThePauseMenuLeadsToEachScreen()
	{
		Game.NewMission(2);
		Host.Press(KeyCode.Escape); Host.Run(0.2f);
		// Pausing stops time, blurs the view, turns off the follow camera and hides the HUD's Menu
		// button.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.False(TP_Camera.Instance.enabled);
		Assert.False(Game.Shows("Menu"));

		Game.Click("Settings");
		Assert.True(Game.Shows("[x] High"));
		Game.Click("Back");
		Game.Click("Load game");
		Assert.StartsWith("Mission 2 - ", SlotLabel("LoadGrp", 10));
		Game.Click("Back");
		Game.Click("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.True(Game.Shows("Menu"));

		Host.Press(KeyCode.F1); Host.Run(0.2f);
		Assert.True(Game.Shows("Close"));
		Game.Click("Close");
		Assert.False(Game.Shows("Close"));

		Host.Press(KeyCode.Escape); Host.Run(0.2f);
		Game.Click("Load game");
		// Loading the autosave from the pause menu restarts mission_2 with time running and the
		// pause menu closed.
		Game.Click(SlotLabel("LoadGrp", 10));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("mission_2", Host.Scene);
		Assert.False(Game.Shows("Resume"));

		Host.Press(KeyCode.Escape); Host.Run(0.2f);
		Game.Click("Exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void HudShowsTheScoreAndTheChosenOutfitsAndOpensHelpAndTheMenu()
	{
		Game.NewHome();
		// Outfit indices are shown one up: boy pack 2 uses boy_button_3 and girl pack 1 uses
		// girl_button_2.
		PlayerStats.getInstance().texturePackBoy = 2;
		PlayerStats.getInstance().texturePackGirl = 1;
		DataMissions.Instance.introM1 = true;
		Game.Load("mission_1");
		PlayerStats.getInstance().points = 70;
		// Points set after the load show up on the next frame.
		Host.Frame();

		Assert.True(Game.Shows("Score: 70"));
		GUISkin boy = Game.Find<GUIButton>("BoyBtn").Skin, girl = Game.Find<GUIButton>("GirlBtn").Skin;
		Assert.Equal(new[] { "boy_button_3", "boy_button_hover_3", "girl_button_2" }, new[] { boy.button.normal.background.name, boy.button.hover.background.name, girl.button.normal.background.name });
		Assert.Equal(TextAnchor.MiddleCenter, boy.button.alignment);
		Host.Run(4f);
		Game.Click("Help");
		Assert.True(Game.Shows("Close"));
		Game.Click("Close");
		Game.Click("Menu");
		Assert.True(Game.Shows("Resume"));
		Assert.Equal(0f, Time.timeScale);
	}

	/// <summary>
	/// Alpha of the full-screen black overlay, 0 while it is not drawn.
	/// </summary>
	static float ScreenAlpha() { return Host.Screen.Where(d => d.Text == "black").Select(d => d.Alpha).DefaultIfEmpty(0f).Single(); }

	[Fact]
	public void FadesChangeTheScreenAndTheSoundsOverTime()
	{
		Game.NewHome();
		DataMissions.Instance.introM1 = true;
		Game.Load("mission_1");
		AudioSource background = GameObject.Find("SOUNDS/Background").audio;

		// Fading In darkens the screen: about half black after 1.5 s and fully black by 4 s, with
		// the background music already at 0.
		Utils.Fade(Utils.States.In);
		Host.Run(1.5f);
		Assert.InRange(ScreenAlpha(), 0.4f, 0.5f);
		Assert.Equal(0f, background.volume);
		Host.Run(2.5f);
		Assert.Equal(1f, ScreenAlpha());

		// Fading Out lightens the screen while the music comes back: full volume by 1.5 s and no
		// overlay by 4 s.
		Utils.Fade(Utils.States.Out);
		Host.Run(0.5f);
		Assert.InRange(ScreenAlpha(), 0.8f, 0.9f);
		Assert.InRange(background.volume, 0.5f, 0.99f);
		Host.Run(1f);
		Assert.Equal(1f, background.volume);
		Host.Run(2.5f);
		Assert.Equal(0f, ScreenAlpha());
	}

	[Fact]
	public void EachMissionsHelpTextIsReadFromTheShippedFile()
	{
		Game.NewHome();
		string[] tasks = new string[6];
		for (int n = 0; n <= 5; n++) {
			Game.Load("mission_" + n);
			DataMissions data = DataMissions.Instance;
			// The help file is found from the scene's XML path, language and name; task n is the
			// n-th task node, so six loads give six texts, each longer than 20 characters and all
			// different.
			tasks[n] = HandlingXML.ReadFromXML(data.XMLPath + data.language + "-" + data.softName + ".xml", "/language/task_missions/task", n);
		}
		Assert.All(tasks, t => Assert.True(t.Length > 20));
		Assert.Equal(6, tasks.Distinct().Count());
	}

	static string Task(int mission)
	{
		DataMissions data = DataMissions.Instance;
		// The ten leading spaces match the help text as it is drawn on screen, which Game.Shows
		// compares against.
		return "          " + HandlingXML.ReadFromXML(data.XMLPath + data.language + "-" + data.softName + ".xml", "/language/task_missions/task", mission);
	}

	[Fact]
	public void TheHudsHelpAndF1ShowTheLoadedMissionsTask()
	{
		Game.NewHome();
		Game.Load("mission_0");
		Game.Click("Help");
		Assert.True(Game.Shows(Task(0)));

		DataMissions.Instance.introM1 = true;
		Game.Load("mission_1");
		Host.Press(KeyCode.F1);
		Host.Run(0.2f);
		Assert.True(Game.Shows(Task(1)));
		Assert.False(Game.Shows(Task(0)));
	}
}
