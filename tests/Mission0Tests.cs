// Mission 0 as the Player sets it up: the intro, steering the rocket, the meteors and their hits, the
// HUD, the loss at no life and the win after three minutes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads mission_0 and plays it on Host's clock with held keys. It reads the rocket, its
/// M0_RocketControler and the HUD. Hit fires a trigger between the first meteor clone and the
/// rocket, so a meteor must already exist. Reload marks the intro as seen, so steering is on as
/// soon as the scene loads.
/// </summary>
public class Mission0Tests
{
	static GameObject Rocket { get { return GameObject.Find("rocketHolder"); } }
	static M0_RocketControler Steering { get { return Game.Find<M0_RocketControler>("ScriptHolder"); } }

	static void Hit()
	{
		Host.Trigger(GameObject.FindObjectsOfType<Transform>().First(t => t.name == "meteor(Clone)").gameObject, GameObject.Find("rocketHolder/rocket"));
	}

	[Fact]
	public void IntroThenSteeringAndMeteorsThenTheOutroAfterThreeMinutesLoadsMissionOne()
	{
		Game.NewHome();
		Game.Load("mission_0");
		Host.Run(2.5f);
		Assert.False(InGameMenu.menuEnabled);
		Assert.False(Steering.enabled);
		// During the intro both steering and the in-game menu are off while the first voice plays.
		// They are on after about 12.5 s.
		Assert.Equal("v_m0_G0", GameObject.Find("SOUNDS/Voices").audio.clip.name);
		Host.Run(10f);
		Assert.True(Steering.enabled);
		Assert.True(InGameMenu.menuEnabled);
		Assert.True(Game.Shows("m0_tip"));
		Assert.True(Game.Shows("Score: 200"));

		Vector3 before = Rocket.transform.position;
		Game.Hold(KeyCode.D, 0.5f);
		Assert.True(Rocket.transform.position.x > before.x + 0.3f);
		Assert.True(Rocket.transform.position.y > before.y);
		Game.Hold(KeyCode.LeftArrow, 1f);
		Assert.True(Rocket.transform.position.x < before.x - 0.3f);

		Hit();
		Host.Frame();
		// One hit costs 10 points, 200 to 190, and shortens the life bar to 98.8.
		Assert.True(Game.Shows("Score: 190"));
		Assert.Equal(98.8f, Game.Drawn("life").height, 2);

		// This runs in 0.2 s steps to just before 179 s of game time. Steering ends by about 180.5
		// s, then red_pixel is drawn and mission_1 loads.
		Host.Run(179f - Time.time, 0.2f);
		Assert.True(Steering.enabled);
		Host.Run(1.5f, 0.2f);
		Assert.False(Steering.enabled);
		Assert.False(InGameMenu.menuEnabled);
		Host.Run(8f, 0.2f);
		Assert.True(Game.Shows("red_pixel"));
		Host.Run(6f, 0.2f);
		Assert.Equal("mission_1", Host.Scene);
	}

	/// <summary>Mission 0 loaded again after its intro was seen: steering and meteors start at once.</summary>
	static void Reload()
	{
		Game.NewHome();
		DataMissions.Instance.introM0 = true;
		Game.Load("mission_0");
	}

	[Fact]
	public void TheRocketStaysOnTheLowerHalfOfItsCircle()
	{
		Reload();
		Assert.True(Steering.enabled);
		Assert.Equal(-90f, Steering.cAngle);
		// cAngle starts at -90. Holding right stops at 0 and holding left stops at -180, where the
		// rocket sits raza left of the screen centre at its height.
		Game.Hold(KeyCode.RightArrow, 2f);
		Assert.Equal(0f, Steering.cAngle);
		Game.Hold(KeyCode.A, 4f);
		Assert.Equal(-180f, Steering.cAngle);
		Assert.Equal(Steering.screenCenterWorld.x - Steering.raza, Rocket.transform.position.x, 3);
		Assert.Equal(Steering.screenCenterWorld.y, Rocket.transform.position.y, 3);

		// After Escape, D no longer turns the rocket.
		Host.Press(KeyCode.Escape);
		Host.Run(0.2f);
		Host.KeyDown(KeyCode.D);
		Host.Run(0.5f);
		Assert.Equal(-180f, Steering.cAngle);
	}

	[Fact]
	public void TheTwentiethHitFailsTheMissionAndItReloadsWithoutTheIntro()
	{
		Reload();
		PlayerStats.getInstance().points = 300;
		for (int i = 0; i < 19; i++) Hit();
		Host.Run(3f);
		Assert.True(Steering.enabled);
		// 19 hits at 10 each take 300 to 110 and shrink the bar to 5.2. The twentieth hit stops
		// steering and the meteor generator.
		Assert.Equal(110, PlayerStats.getInstance().points);
		Assert.Equal(5.2f, Game.Drawn("life").height, 2);

		Hit();
		Host.Frame();
		Assert.False(Steering.enabled);
		Assert.False(Game.Find<M0_MeteorGen>("ScriptHolder").enabled);
		GameObject script = GameObject.Find("ScriptHolder");
		Host.Run(7f);
		// The reload destroys the old ScriptHolder and brings back the 300 points held when the
		// mission loaded.
		Assert.True(script == null);
		Assert.Equal("mission_0", Host.Scene);
		Assert.True(Steering.enabled);
		Assert.Equal(300, PlayerStats.getInstance().points);
	}
}
