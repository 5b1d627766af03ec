// Mission 2 as the Player sets it up: the intro, the pushed box and its teleport pads, the simon
// buttons that lift the plate below, the falls, the outro that gives the bracer and the belt, and
// the teleporters.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads mission_2 and plays it with held keys, faked triggers and clicks on the simon buttons. It
/// reads PlayerStats points and DataMissions state. On each plate n the four button textures share
/// one number and end in 0 to 3, and Right finds the one ending in 0. Clicks score only after
/// OnTriggerPlate has put a hero on the trigger plate before those buttons. Start skips the intro
/// and sets the box on its end pad, so the boy can walk to the first plate.
/// </summary>
public class Mission2Tests
{
	static GameObject Button(int plate, int j) { return GameObject.Find("M2/plate_" + plate + "/simond/simond_btn_" + j); }

	static string Text(int plate, int j) { return Button(plate, j).transform.Find("text").renderer.material.mainTexture.name; }

	/// <summary>The button whose text's last digit is 0.</summary>
	static int Right(int plate) { return Enumerable.Range(0, 4).Single(j => Text(plate, j).EndsWith("0")); }

	static int Points { get { return PlayerStats.getInstance().points; } }

	static void Click(int plate, int j)
	{
		// Fails when ClickObject reports no hit. The 0.2 s lets the click be handled.
		Assert.True(Program.ClickObject(Button(plate, j)));
		Host.Run(0.2f);
	}

	/// <summary>The hero steps on the trigger plate before plate n's buttons.</summary>
	static void OnTriggerPlate(GameObject hero, int n)
	{
		// Trigger plate n is a child of plate n-1, the plate that stands before the buttons.
		GameObject trigger = GameObject.Find("M2/plate_" + (n - 1) + "/triggerPlate_" + n);
		Host.Trigger(hero, trigger);
		Host.TriggerStay(hero, trigger);
	}

	/// <summary>Mission 2 in a new home with that many points, its intro seen before, and the box out of
	/// the boy's way, on its end pad.</summary>
	static void Start(int points)
	{
		Game.NewHome();
		DataMissions.Instance.introM2 = true;
		PlayerStats.getInstance().points = points;
		Game.Load("mission_2");
		GameObject.Find("pushBox").transform.position = GameObject.Find("triggerCubeEnd_1").transform.position;
		Host.Run(1f);
	}

	[Fact]
	public void IntroBoxPadsButtonsOutroAndBothTeleportersLoadMissionThree()
	{
		Game.NewHome();
		PlayerStats.getInstance().points = 20;
		Game.Load("mission_2");
		GameObject boy = Game.Hero("Boy"), girl = Game.Hero("Girl"), box = GameObject.Find("pushBox");
		Assert.False(InGameMenu.menuEnabled);
		Assert.False(Game.Shows("Boy"));
		Assert.False(GameObject.Find("Bracer/bracer_").renderer.enabled);
		Host.Run(0.5f);
		Assert.Equal("v_m2_G0", girl.transform.Find("SoundVoices").audio.clip.name);
		Host.Run(11.5f);
		Assert.True(Game.Shows("Boy"));
		Assert.Same(boy, DataMissions.Instance.activCharacter);

		Game.Hold(KeyCode.W, 1f);
		// One second of W pushes the box to about z 3 and plays the push sound.
		Assert.InRange(box.transform.position.z, 2.8f, 3.2f);
		Assert.Equal("eff_PushBox", box.audio.clip.name);
		// Entering the start pad moves the box onto the end pad within a second.
		Host.Trigger(box, GameObject.Find("M2/plate_0/triggerCubeStart_1"));
		Host.Run(1f);
		Assert.True(GameObject.Find("M2/plate_0/triggerCubeEnd_1").transform.position == box.transform.position);

		Game.Hold(KeyCode.W, 0.3f);
		OnTriggerPlate(boy, 1);
		Assert.Equal("v_m2_G5", boy.audio.clip.name);
		// A wrong button costs 5, 20 to 15, and the right one then adds 15, giving 30.
		Click(1, (Right(1) + 1) % 4);
		Assert.Equal(15, Points);
		Click(1, Right(1));
		Assert.Equal(30, Points);
		Host.Run(4f);
		// After the right button plate_0 rises to y 3.5 and 0.9 forward, carrying the boy and the
		// box, and control passes to the girl.
		Assert.True(new Vector3(0f, 3.5f, 0.9f) == GameObject.Find("M2/plate_0").transform.position);
		Assert.Equal(3.4f, boy.transform.position.y, 1);
		Assert.Equal(4f, box.transform.position.y, 3);
		Assert.Same(girl, DataMissions.Instance.activCharacter);

		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		// Tab gives the boy control again. The finish trigger starts an outro that hides the HUD
		// and, about 24 s later, shows the bracer, puts the belt on the girl, removes the pickup
		// and leaves the boy at boy_3.
		Host.Trigger(boy, GameObject.Find("Triggers/triggerFinish"));
		Host.Run(1f);
		Assert.False(Game.Shows("Boy"));
		Host.Run(23f);
		Assert.True(GameObject.Find("Bracer/bracer_").renderer.enabled);
		Assert.NotNull(girl.transform.Find("Bip01/Belt"));
		Assert.Null(GameObject.Find("NewSkills/bracer"));
		Assert.False(PlayerMethods.Instance.IsInvisible);
		Assert.True(InGameMenu.menuEnabled);
		Assert.True(GameObject.Find("boy_3").transform.position == boy.transform.position);

		Game.OnTeleporters(boy, girl);
		Host.Run(3f);
		Assert.Equal("mission_3", Host.Scene);
		// The teleport keeps the 30 points.
		Assert.Equal(30, Points);
	}

	[Fact]
	public void EachPlateHasOneRightButtonThatLiftsThePlateBelowOnlyFromTheTriggerPlateNearby()
	{
		Start(20);
		GameObject boy = Game.Hero("Boy");
		string[] numbers = new string[5];
		for (int n = 1; n <= 5; n++) {
			string[] texts = Enumerable.Range(0, 4).Select(j => Text(n, j)).ToArray();
			// On each plate the last digits are 0 to 3 once each and the prefixes match. The five
			// plates' prefixes all differ.
			Assert.Equal(new[] { "0", "1", "2", "3" }, texts.Select(t => t.Substring(t.Length - 1)).OrderBy(d => d));
			Assert.Single(texts.Select(t => t.Substring(0, t.Length - 1)).Distinct());
			numbers[n - 1] = texts[0].Substring(0, texts[0].Length - 1);
		}
		Assert.Equal(5, numbers.Distinct().Count());

		Game.Hold(KeyCode.W, 0.6f);
		// Off the trigger plate the right button scores nothing. On plate 1's trigger, plate 2's
		// buttons still score nothing.
		Click(1, Right(1));
		Assert.Equal(20, Points);
		OnTriggerPlate(boy, 1);
		Click(2, 0);
		Assert.Equal(20, Points);

		int wrong = (Right(1) + 1) % 4;
		// Two wrong clicks cost 5 each, 20 to 10, and the right one adds 15, giving 25. It also
		// stops the other buttons, clears the trigger plate and removes it, so a later wrong click
		// costs nothing.
		Click(1, wrong);
		Click(1, wrong);
		Assert.Equal(10, Points);
		Click(1, Right(1));
		Assert.Equal(25, Points);
		Assert.True(Button(1, wrong).GetComponent<M2_Buttons>().stopExec);
		Assert.Null(DataMissions.Instance.triggerPlate);
		Assert.Null(GameObject.Find("M2/plate_0/triggerPlate_1"));
		Host.Run(1f);
		// The camera moves to cam_plate_1 while the plate lifts, and the plate carries the boy's
		// mark with it.
		Assert.True(GameObject.Find("cam_plate_1").transform.position == Camera.main.transform.position);
		Click(1, wrong);
		Assert.Equal(25, Points);
		Host.Run(3f);
		Assert.True(new Vector3(0f, 3.5f, 1.9f) == GameObject.Find("M2/plate_0/char_plate_0").transform.position);

		// The next level: the boy walks over to plate 1; its plate moves 1.8 forward, not 0.9.
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		Game.Hold(KeyCode.W, 1f);
		OnTriggerPlate(boy, 2);
		Click(2, Right(2));
		Host.Run(4f);
		// From the next level's trigger plate the right button lifts plate_1 to y 7. Points go 25
		// to 40.
		Assert.True(new Vector3(0f, 7f, 7.8f) == GameObject.Find("M2/plate_1").transform.position);
		Assert.Equal(40, Points);
	}

	[Fact]
	public void AFallingHeroComesBackAtItsPlatesMarkAndAFallenBoxReloadsWithTheStartPoints()
	{
		Start(20);
		GameObject boy = Game.Hero("Boy"), script = GameObject.Find("M2_Script");
		Game.Hold(KeyCode.W, 0.6f);
		OnTriggerPlate(boy, 1);
		Click(1, Right(1));
		Host.Run(4f);
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		Game.Hold(KeyCode.W, 1f);
		// Walking onto plate_1 records it as the last touched plate, the plate a fall returns the
		// hero to.
		Assert.Same(GameObject.Find("M2/plate_1"), DataMissions.Instance.lastTouchPlate);

		Host.Trigger(boy, GameObject.Find("Triggers/DeathSound"));
		// DeathSound turns the camera off. DeathPlatform then sets the boy on char_plate_1, the
		// camera returns after 2.2 s, and the points stay.
		Assert.False(TP_Camera.Instance.enabled);
		Host.Trigger(boy, GameObject.Find("Triggers/DeathPlatform"));
		Assert.True(GameObject.Find("char_plate_1").transform.position == boy.transform.position);
		Host.Run(2.2f);
		Assert.True(TP_Camera.Instance.enabled);
		Assert.Equal(35, Points);

		// The girl screams in her fall at the effects' volume; her next line is at the voices' again.
		SaveManager.Instance.EffectVolume = 90;
		// Volumes use a 0 to 100 scale, so VoiceVolume 40 shows as 0.4 on the girl's voice source.
		SaveManager.Instance.VoiceVolume = 40;
		Host.Trigger(Game.Hero("Girl"), GameObject.Find("Triggers/DeathSound"));
		Host.Trigger(Game.Hero("Girl"), GameObject.Find("Triggers/DeathPlatform"));
		GameObject box = GameObject.Find("pushBox");
		// A box on the death platform is gone by the next frame and the girl says v_m2_G4. After
		// 2.2 s the mission reloads with the points it started with, plate_0 at the origin and the
		// boy in control.
		Host.Trigger(box, GameObject.Find("Triggers/DeathPlatform"));
		Assert.Equal(0.4f, Game.Hero("Girl").transform.Find("SoundVoices").audio.volume, 3);
		Host.Frame();
		Assert.True(box == null);
		Assert.Equal("v_m2_G4", Game.Hero("Girl").transform.Find("SoundVoices").audio.clip.name);
		Host.Run(2.2f);
		Assert.True(script == null);
		Assert.Equal(20, Points);
		Assert.True(InGameMenu.menuEnabled);
		Assert.Equal(Vector3.zero, GameObject.Find("M2/plate_0").transform.position);
		Assert.Same(Game.Hero("Boy"), DataMissions.Instance.activCharacter);
	}

	[Fact]
	public void OnlyTheBoyPushesAndTheBoxGoesBetweenItsPadsOnlyAfterLeavingOne()
	{
		Start(0);
		GameObject box = GameObject.Find("pushBox"), girl = Game.Hero("Girl");
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		box.transform.position = new Vector3(1.5f, 0.5f, 2.5f);
		// While the girl is in control she does not move the box. She says v_m2_G3 once, and a
		// longer push does not repeat it.
		Game.Hold(KeyCode.W, 1f);
		Assert.True(new Vector3(1.5f, 0.5f, 2.5f) == box.transform.position);
		Assert.Equal("v_m2_G3", girl.transform.Find("SoundVoices").audio.clip.name);
		// She says it once for a push however long it lasts.
		Game.Hold(KeyCode.W, 1.5f);
		Assert.False(girl.transform.Find("SoundVoices").audio.isPlaying);

		GameObject start = GameObject.Find("triggerCubeStart_1"), end = GameObject.Find("triggerCubeEnd_1");
		Host.Trigger(box, start);
		Host.Run(1f);
		Assert.True(end.transform.position == box.transform.position);
		// The box is left non-kinematic after the move. Entering the end pad again while still on
		// it keeps the box there; only after leaving the pad does a new entry send it to the start
		// pad.
		Assert.False(box.rigidbody.isKinematic);
		Host.Trigger(box, end);
		Host.Run(1f);
		Assert.True(end.transform.position == box.transform.position);
		Host.TriggerExit(box, end);
		Host.Trigger(box, end);
		Host.Run(1f);
		Assert.True(start.transform.position == box.transform.position);
	}
}
