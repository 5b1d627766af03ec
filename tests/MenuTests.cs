// Eduke III from its start, the "menu" scene as the Player sets it up: the launch gate, new game,
// resume, load, settings, resolution, high scores and exit, and the score post.
using System;
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the menu scene by clicking buttons by their labels. It checks the loaded scene, the
/// PlayerStats singleton, SaveManager and the settings SaveFile. Most tests start from
/// Game.NewMenu, while the launch gate, the single-mode screen and the score post set up with
/// Host.Reset or Game.NewHome. Saves written by SaveIn go through SaveManager.Instance, so the menu
/// is loaded again before it is expected to see them.
/// </summary>
public class MenuTests
{
	[Fact]
	public void LaunchGateQuitsWithoutTheLauncherArgument()
	{
		Host.Reset();
		Host.Echo = false;
		new GameObject("Security").AddComponent<SoftSecurity>();
		// A bare SoftSecurity object with echo off is enough. One frame without the launcher
		// argument already requests a quit.
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void NewGameFillsThePlayerAndStartsMissionZero()
	{
		Game.NewMenu();
		Game.Click("New game");
		Assert.False(Game.Shows("Start"));
		Host.Run(2f);
		Assert.Equal(new Vector3(-2, 0, 0), GameObject.Find("PlatformBoy").transform.position);

		Game.Click("Start");
		// Start with both fields empty shows one arrow per field and stays in the menu.
		Assert.Equal(2, Host.Screen.Count(d => d.Text == "arrow"));
		Assert.Equal("menu", Host.Scene);

		Game.ClickAt(Game.Drawn("Name"), 2f);
		Host.Type("Ada"); Host.Run(0.2f);
		Game.ClickAt(Game.Drawn("Nickname"), 2f);
		Host.Type("Ace"); Host.Run(0.2f);
		// The packs are stored one less than the button's number: Boy 2 gives 1 and Girl 3 gives
		// 2, as the check below shows.
		Game.Click("Boy 2");
		Game.Click("Girl 3");
		Assert.Equal("girl_outfit_3", GameObject.Find("Girl").renderer.material.mainTexture.name);
		Game.Click("Start");

		PlayerStats player = PlayerStats.getInstance();
		Assert.Equal(new object[] { "Ada", "Ace", 1, 2 }, new object[] { player.name, player.nick, player.texturePackBoy, player.texturePackGirl });
		// The id begins with the name and nickname joined by an underscore.
		Assert.StartsWith("Ada_Ace", player.id);
		Assert.Equal("mission_0", Host.Scene);
	}

	static void SaveIn(int slot, string mission, string name)
	{
		PlayerStats.getInstance().cMission = mission;
		PlayerStats.getInstance().name = name;
		PlayerStats.getInstance().points = 40;
		// The test stops here unless save returns true. The 40 points are what a later load must
		// restore.
		Assert.True(SaveManager.Instance.save(slot, true));
	}

	[Fact]
	public void ResumeLoadsTheLastSaveAndDoesNothingWithoutOne()
	{
		Game.NewMenu();
		Game.Click("Resume");
		Assert.Equal("menu", Host.Scene);

		SaveIn(4, "mission_3", "Ada");
		Game.Load("menu");
		Game.Click("Resume");

		Assert.Equal("mission_3", Host.Scene);
		Assert.Equal("Ada", PlayerStats.getInstance().name);
	}

	[Fact]
	public void LoadListShowsEachSlotAndLoadsAUsedOne()
	{
		Game.NewMenu();
		SaveIn(2, "mission_2", "Bob");
		Game.Load("menu");
		PlayerStats.getInstance().name = "someone else";
		Game.Click("Load game");

		// Slots 1 to 10 are read by button name. Only index 1, slot 2, carries a mission label;
		// every other reads Empty, and clicking an empty one loads nothing.
		string[] slots = Enumerable.Range(1, 10).Select(i => Game.Find<GUIButton>("saveSlot" + i).Label).ToArray();
		Assert.StartsWith("Mission 2 - ", slots[1]);
		Assert.All(slots.Where((s, i) => i != 1), s => Assert.Equal("Empty", s));
		Game.Click("Empty");
		Assert.Equal("menu", Host.Scene);

		Game.Click(slots[1]);
		Assert.Equal("mission_2", Host.Scene);
		Assert.Equal("Bob", PlayerStats.getInstance().name);
		// Loading overwrites the name set before the list was opened and restores the saved
		// points.
		Assert.Equal(40, PlayerStats.getInstance().points);
	}

	[Fact]
	public void SettingsAreSavedAndReachTheBackgroundSound()
	{
		Game.NewMenu();
		Game.Click("Settings");
		Game.Click("[ ] Low");
		Game.ClickAt(Host.Screen.First(d => d.Kind == "Slider").Rect, 0.5f);
		// OK writes both settings: the slider click ends as 50 in the file and 0.5 on the Music
		// source.
		Game.Click("OK");

		Assert.False(Game.Shows("OK"));
		Assert.True(Game.Shows("New game"));
		SaveFile saved = new SaveFile("settings", false);
		Assert.Equal(50f, saved.getValueAsFloat("volumeBG"), 1);
		Assert.Equal("low", saved.getValueAsText("quality"));
		Assert.Equal(SaveManager.QualityL.Low, SaveManager.Instance.quality);
		Assert.Equal(0.5f, GameObject.Find("Music").audio.volume, 2);

		Game.Click("Settings");
		Game.ClickAt(Host.Screen.First(d => d.Kind == "Slider").Rect, 0.1f);
		Game.Click("[ ] High");
		// Back drops the changed volume and quality, so the file and SaveManager keep what OK
		// saved.
		Game.Click("Back");
		Assert.Equal(50f, new SaveFile("settings", false).getValueAsFloat("volumeBG"), 1);
		Assert.Equal(SaveManager.QualityL.Low, SaveManager.Instance.quality);
	}

	[Fact]
	public void ResolutionAsksForConfirmationAndYesKeepsNoAndTimeoutRevert()
	{
		Game.NewMenu();
		Game.Click("Settings");
		Game.Click("1280x800");
		Assert.Equal(1280, Screen.width);
		Assert.Contains(Host.Screen, d => d.Text.StartsWith("Is this resolution showing correctly? Your screen will reset in 1"));
		Game.Click("Yes");
		Assert.Equal(1280f, new SaveFile("settings", false).getValueAsFloat("resolutionWidth"));
		Assert.Equal(1280f, GameObject.Find("MainMenu").GetComponent<GUIRoot>().Width);

		Game.Click("1024x768");
		Game.Click("No");
		// No goes back to the width confirmed by Yes. Letting the question run for 16 s does the
		// same and closes it, and the saved width stays 1280.
		Assert.Equal(1280, Screen.width);

		Game.Click("1920x1080");
		Assert.Equal(1920, Screen.width);
		Host.Run(16f);
		Assert.Equal(1280, Screen.width);
		Assert.False(Game.Shows("Yes"));
		Assert.Equal(1280f, new SaveFile("settings", false).getValueAsFloat("resolutionWidth"));

		// A screen with no mode of at least 1000x760 lists none, and the menu starts all the same.
		Game.NewHome();
		Host.Reset();
		Host.Echo = false;
		// Reflection leaves Screen.resolutions with a single 1280x720 mode, lower than 760. The
		// menu must still start and the new-game form still open.
		typeof(Screen).GetProperty("resolutions").SetValue(null, new[] { new Resolution { width = 1280, height = 720 } });
		Scenes.Register();
		Host.LoadScene("menu");
		Host.Run(0.5f);
		Game.Click("Yes");
		Assert.Equal(720, Screen.height);
		Game.Click("New game");
		Host.Run(2f);
		Assert.True(Game.Shows("Start"));
	}

	[Fact]
	public void HighScoresOpensTheScorePageAndExitQuits()
	{
		Game.NewMenu();
		Game.Click("High scores");
		// High scores only prints an open-URL line and does not quit; Exit does quit.
		Assert.Contains("Open URL: http://scores.example/score/index.php?soft=92", Host.Printed);
		Assert.False(Host.QuitRequested);
		Game.Click("Exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SendScorePostsThePlayerToTheScoreServer()
	{
		Game.NewHome();
		PlayerStats player = PlayerStats.getInstance();
		player.id = "Ada_Ace7";
		player.name = "Ada";
		player.nick = "Ace";
		string post = Game.ScorePost(() => {
			player.points = 0;
			player.sendScore();
			player.points = 120;
			player.sendScore();
		});
		// The r= value is not fixed, so only the start and the end are checked. The end carries
		// 120, the points at the second call.
		Assert.StartsWith("POST http://scores.example/addScore.php?r=", post);
		Assert.EndsWith("ID=Ada_Ace7&softID=92&name=Ada&uName=Ace&points=120", post);
	}
}
