// Mission 1 as the Player sets it up: the intro, the quiz wheels answered in order, the bridge cut
// scenes that pass control, the teleporter pads, and the wrong answers.
using UnityEngine;
using Xunit;

/// <summary>
/// Loads mission_1 and moves the heroes by faked controller hits and triggers. It follows which
/// hero DataMissions.Instance.activCharacter holds. Tooth builds the path of one tooth on a quiz
/// wheel, and AssertAt compares a hero with a named marker's position.
/// </summary>
public class Mission1Tests
{
	static GameObject Tooth(int wheel, int tooth) { return GameObject.Find("M1/wheel_" + wheel + "/body/wheel_tooth_" + tooth); }

	static void AssertAt(GameObject hero, string mark)
	{
		Assert.Equal(GameObject.Find(mark).transform.position, hero.transform.position);
	}

	[Fact]
	public void IntroWheelsBridgeCutScenesAndBothPadsLoadMissionTwo()
	{
		Game.NewHome();
		Game.Load("mission_1");
		GameObject boy = Game.Hero("Boy"), girl = Game.Hero("Girl");
		Assert.False(InGameMenu.menuEnabled);
		Assert.False(Game.Shows("Boy"));
		Assert.Equal("v_m1_G0", girl.transform.Find("SoundVoices").audio.clip.name);
		Host.Run(12f);
		Assert.True(InGameMenu.menuEnabled);
		Assert.True(Game.Shows("Boy"));
		AssertAt(girl, "girl_2");
		Assert.Same(boy, DataMissions.Instance.activCharacter);

		// The first tooth of wheels 0 to 4 in order scores 15 each, 75 in all. The last one
		// removes wheel 4's collider and hologram and lowers its door.
		for (int i = 0; i < 5; i++) {
			Host.ControllerHit(boy, Tooth(i, 0));
			Host.Frame();
		}
		Host.Run(1.2f);
		Assert.True(Game.Shows("Score: 75"));
		Assert.Null(GameObject.Find("M1/wheel_4/collider"));
		Assert.Null(GameObject.Find("M1/wheel_4/hologram"));
		Assert.Equal(0f, GameObject.Find("M1/wheel_4/door_2").transform.localPosition.y, 3);

		// Bridge part 37 starts a cut scene: the HUD hides, the boy stands at boy_3, the bridge
		// shows, and 4 s later control passes to the girl.
		Host.ControllerHit(boy, GameObject.Find("M1/bridge/bridge_part_37"));
		Host.Run(1.2f);
		Assert.False(Game.Shows("Boy"));
		AssertAt(boy, "boy_3");
		Assert.True(GameObject.Find("M1/bridge/bridge_part_20").renderer.enabled);
		Host.Run(4f);
		Assert.Same(girl, DataMissions.Instance.activCharacter);
		Assert.True(Game.Shows("Girl"));

		// Bridge part 38 brings the girl to girl_3, hands control back to the boy and enables the
		// finish trigger.
		Host.ControllerHit(girl, GameObject.Find("M1/bridge/bridge_part_38"));
		Host.Run(2.2f);
		AssertAt(girl, "girl_3");
		Assert.Same(boy, DataMissions.Instance.activCharacter);
		Assert.True(GameObject.Find("Triggers/finishTrigger").collider.enabled);

		Game.OnTeleporters(boy, girl);
		Host.Run(1.2f);
		Assert.Equal(8f, GameObject.Find("TeleporterTwo/light").light.intensity);
		Host.Run(1f);
		Assert.Equal("mission_2", Host.Scene);
	}

	[Fact]
	public void OnlyTheFirstToothOfTheNextWheelIsRightAndAWrongOneDropsTheHeroToAReload()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy");
		// Wheel 1 before wheel 0 is wrong: its tooth gets a rigidbody, its tag turns Null and the
		// wheel keeps its collider. A wrong tooth of wheel 0 also drops, scores nothing, and a
		// second later the camera script is gone.
		Host.ControllerHit(boy, Tooth(1, 0));
		Host.Frame();
		Assert.NotNull(Tooth(1, 0).rigidbody);
		Assert.Equal("Null", Tooth(1, 3).tag);
		Assert.NotNull(GameObject.Find("M1/wheel_1/collider"));
		Host.ControllerHit(boy, Tooth(0, 2));
		Host.Frame();
		Assert.NotNull(Tooth(0, 2).rigidbody);
		Assert.Equal(0, PlayerStats.getInstance().points);
		Host.Run(1.1f);
		Assert.Null(Camera.main.GetComponent<TP_Camera>());

		// Without the camera even the right tooth neither scores nor drops. The death platform
		// reloads, and after that the same tooth gives 15.
		Host.ControllerHit(boy, Tooth(0, 0));
		Host.Frame();
		Assert.Equal(0, PlayerStats.getInstance().points);
		Assert.Null(Tooth(0, 0).rigidbody);

		Host.Trigger(boy, GameObject.Find("Triggers/deathPlatform"));
		Host.Run(2.5f);
		Assert.True(Game.Shows("Boy"));
		Assert.Same(Game.Hero("Boy"), DataMissions.Instance.activCharacter);
		Host.ControllerHit(Game.Hero("Boy"), Tooth(0, 0));
		Host.Frame();
		Assert.Equal(15, PlayerStats.getInstance().points);
	}
}
