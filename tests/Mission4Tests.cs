// Mission 4 as the Player sets it up: the intro with Rusty, aiming from a generator platform and
// shooting the spoken sentence's six words on the spinner's fuses, the teleporters, and the ways it
// is lost (a wrong word, the girl in a laser) into a reload that can still be won.
using System.Linq;
using UnityEngine;
using Xunit;

public class Mission4Tests
{
	static GeneratorPlatform Platform(int n) { return Game.Find<GeneratorPlatform>("M4/platform_" + n); }

	static string Word(GeneratorPlatform platform, int i) { return "m4_" + (platform.currentSet * 6 - 6 + i); }

	/// <summary>Mission 4 after its intro was seen, entered with those points: the heroes stand at their
	/// first marks, the boy has control.</summary>
	static void Reload(int points = 0)
	{
		Game.NewHome();
		DataMissions.Instance.introM4 = true;
		PlayerStats.getInstance().points = points;
		Game.Load("mission_4");
		Host.Run(1f);
	}

	/// <summary>The boy steps onto the platform; the camera goes to the view point and aims.</summary>
	static void Aim(int n)
	{
		Host.Trigger(Game.Hero("Boy"), GameObject.Find("M4/platform_" + n + "/platformEnter"));
		Host.Run(2.2f);
	}

	/// <summary>Waits until the spinner turns that word in front of the crosshair (the widest fuse
	/// drawn round the middle of the screen), then shoots.</summary>
	static void Shoot(string word)
	{
		for (int i = 0; i < 40 && Front() != "Mesh " + word; i++) Host.Run(0.5f);
		Game.Hold(KeyCode.Mouse0, 0.2f);
	}

	static string Front()
	{
		return Host.Screen.LastOrDefault(d => d.Kind.StartsWith("Mesh") && Mathf.Abs(d.Rect.center.x - 512) < 8 && d.Rect.width > 140).Kind;
	}

	static void ShootAll(int n)
	{
		Aim(n);
		for (int i = 0; i < 6; i++) Shoot(Word(Platform(n), i));
		Host.Run(2f);
	}

	[Fact]
	public void IntroAimingBothPlatformsAndTheTeleportersLoadMissionFive()
	{
		Game.NewHome();
		Game.Load("mission_4");
		Assert.False(InGameMenu.menuEnabled);
		Assert.False(Game.Shows("Boy"));
		Host.Run(7.2f);
		Assert.Equal("v_m4_R0", GameObject.Find("Rusty").audio.clip.name);
		Host.Run(47f);
		Assert.True(InGameMenu.menuEnabled);
		Assert.True(Game.Shows("Boy"));
		Assert.True(DataMissions.Instance.introM4);

		Aim(0);
		Assert.True(Game.Shows("crosshair"));
		Assert.True(Camera.main.GetComponent<MouseLook>().enabled);
		Assert.False(Game.Hero("Boy").transform.Find("boy_low_v2").renderer.enabled);
		Assert.Equal("sentence_" + Platform(0).currentSet, GameObject.Find("Mission4").audio.clip.name);
		for (int i = 0; i < 6; i++) Shoot(Word(Platform(0), i));
		Assert.True(Platform(0).done);
		Assert.DoesNotContain(Platform(0).lasers, l => l.collider.enabled);
		Host.Run(2f);
		Assert.True(Game.Shows("Score: 15"));
		Assert.False(Game.Shows("crosshair"));
		Assert.True(TP_Camera.Instance.enabled);
		Assert.True(InGameMenu.menuEnabled);

		ShootAll(1);
		Assert.True(Game.Shows("Score: 30"));
		GameObject girl = Game.Hero("Girl");
		Host.Trigger(girl, GameObject.Find("M4/platform_1/platformEnter"));
		foreach (GameObject[] onPad in new[] { new[] { Game.Hero("Boy"), GameObject.Find("TeleporterOne/pad") }, new[] { girl, GameObject.Find("TeleporterTwo/pad") } }) {
			Host.Trigger(onPad[0], onPad[1]);
			Host.TriggerStay(onPad[0], onPad[1]);
		}
		Host.Run(2f);
		Assert.Equal("mission_5", Host.Scene);
	}

	[Fact]
	public void EachPlatformShowsItsOwnSetShuffledAndOnlyItsNextWordIsRight()
	{
		Reload();
		GeneratorPlatform platform = Platform(0);
		Assert.NotEqual(platform.currentSet, Platform(1).currentSet);
		string[] words = Enumerable.Range(0, 6).Select(i => Word(platform, i)).ToArray();
		Assert.Equal(words, platform.fuses.Select(f => f.renderer.material.mainTexture.name).OrderBy(w => int.Parse(w.Substring(3))));
		GameObject Fuse(int i) { return platform.fuses.First(f => f.renderer.material.mainTexture.name == words[i]); }

		for (int i = 0; i < 5; i++) Assert.Equal(1, platform.shot(Fuse(i)));
		Assert.False(Fuse(0).collider.enabled);
		Assert.Equal(-1, platform.shot(Fuse(0)));
		Assert.False(platform.done);
		Assert.Equal(2, platform.shot(Fuse(5)));
		Assert.True(platform.done);
	}

	[Fact]
	public void AWrongWordLosesTheMissionsPointsOpensTheRobotsAndReloadsAndTheReloadCanBeWon()
	{
		Reload(100);
		ShootAll(0);
		Assert.Equal(115, PlayerStats.getInstance().points);

		Aim(1);
		Shoot(Word(Platform(1), 1));
		Assert.Equal(100, PlayerStats.getInstance().points);
		Assert.Equal("eff_RobotAlarm", GameObject.Find("Mission4").audio.clip.name);
		Assert.DoesNotContain(Platform(1).lasers, l => l.collider.enabled);
		Host.Run(3.7f);
		Assert.True(Platform(1).shooters.All(s => s.emit));
		Assert.Equal(0.03475833f, Platform(1).robots[0].transform.localPosition.y, 4);
		Host.Run(1.5f);
		Assert.True(Platform(1).lasers.All(l => l.collider.enabled));
		Assert.False(Platform(0).done);
		Assert.True(Game.Shows("Boy"));

		ShootAll(1);
		ShootAll(0);
		Assert.Equal(130, PlayerStats.getInstance().points);
	}

	[Fact]
	public void TheGirlInAPlatformsLaserReloadsTheMission()
	{
		Reload();
		GameObject girl = Game.Hero("Girl");
		Host.Trigger(girl, GameObject.Find("M4/platform_0/platformEnter"));
		Host.Trigger(girl, GameObject.Find("M4/platform_0/laserArm_1/laser"));
		Assert.False(CharacterManager.Instance.IsCharacterEnable);
		Host.Run(5.5f);
		Assert.True(Game.Find<GeneratorPlatform>("M4/platform_0").lasers.All(l => l.collider.enabled));
		Assert.True(CharacterManager.Instance.IsCharacterEnable);
		ShootAll(0);
		Assert.Equal(15, PlayerStats.getInstance().points);

		// A finished platform's lasers are off: their disabled colliders touch nothing.
		girl = Game.Hero("Girl");
		Host.Trigger(girl, GameObject.Find("M4/platform_0/platformEnter"));
		Host.Trigger(girl, GameObject.Find("M4/platform_0/laserArm_1/laser"));
		Assert.True(CharacterManager.Instance.IsCharacterEnable);
		Host.Run(5.5f);
		Assert.True(Platform(0).done);

		// A laser touched before any platform was entered ends the attempt on the laser's platform.
		Reload();
		Host.Trigger(Game.Hero("Girl"), GameObject.Find("M4/platform_1/laserArm_0/laser"));
		Assert.False(CharacterManager.Instance.IsCharacterEnable);
		Host.Run(5.5f);
		Assert.True(CharacterManager.Instance.IsCharacterEnable);
		Assert.True(Platform(1).lasers.All(l => l.collider.enabled));
	}
}
