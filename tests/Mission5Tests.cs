// Mission 5 as the Player sets it up: the pillars and the intro at the cut-scene trigger, the
// batteries drained into the boss's cut scene, the time machine back to the menu with the score
// posted; the boss's bombs and the reload they cause, the scanner, the laser traps and the batteries'
// drain and refill.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every fact here starts from Game.NewHome, and most then call Reload, so flags and points set by
/// one test do not carry into the next.
/// </summary>
public class Mission5Tests
{
	/// <summary>
	/// The hero the mission treats as in control. Assert.Same compares object identity, so a hero
	/// destroyed by a reload no longer matches the new one.
	/// </summary>
	static GameObject Active { get { return DataMissions.Instance.activCharacter; } }

	/// <summary>
	/// The b_energy child's localScale.y is read as the battery's charge: 0.43 on a battery nobody
	/// has stood on, lower while it is being drained.
	/// </summary>
	static Transform Energy(int battery) { return GameObject.Find("M5/machine/batery_" + battery + "/b_energy").transform; }

	/// <summary>The active hero steps onto those batteries' platforms.</summary>
	static void Drain(params int[] batteries)
	{
		// Batteries are reached by character-controller hits, not trigger entries, one hit per
		// battery in the order given.
		foreach (int i in batteries) Host.ControllerHit(Active, GameObject.Find("M5/machine/batery_" + i + "/b_platform"));
	}

	/// <summary>The girl (in control) turns invisible with a click.</summary>
	static void Invisible()
	{
		// One click, then 1.2 s for the change to take hold; the assert here makes a failed setup
		// show up at this step and not later, as a missing drain or an unexpected bomb.
		Host.Press(KeyCode.Mouse0);
		Host.Run(1.2f);
		Assert.True(PlayerMethods.Instance.IsInvisible);
	}

	/// <summary>Mission 5 loaded again after its intro was played: the heroes at their second marks,
	/// the girl in control.</summary>
	static void Reload()
	{
		Game.NewHome();
		// Setting this flag before the load skips the intro, which puts the heroes at their second
		// marks with the girl in control.
		DataMissions.Instance.isMiddleCutSceneDoneM5 = true;
		Game.Load("mission_5");
		Host.Run(1f);
	}

	/// <summary>
	/// SingleOrDefault gives null while no bomb exists and throws if two exist, so every call also
	/// checks that the boss has at most one bomb out.
	/// </summary>
	static M5_BossBullet Bomb() { return Object.FindObjectsOfType<M5_BossBullet>().SingleOrDefault(); }

	[Fact]
	public void IntroBatteriesCutSceneAndTheTimeMachineEndTheGameWithTheScorePosted()
	{
		Game.NewHome();
		Game.Load("mission_5");
		// On a first load the heroes start without control and get it back within 2 s.
		Assert.False(CharacterManager.Instance.IsCharacterEnable);
		Host.Run(2f);
		Assert.True(CharacterManager.Instance.IsCharacterEnable);
		Assert.NotNull(GameObject.Find("piller_3").GetComponent<M5_LaserBoxTarget>());

		GameObject girl = Game.Hero("Girl"), boy = Game.Hero("Boy");
		Assert.Same(girl, Active);
		// Both heroes must reach the cut-scene trigger: the girl's entry hands control to the boy
		// within 1.2 s, and only the boy's entry starts the intro.
		Host.Trigger(girl, GameObject.Find("Triggers/CutSceneTrigger"));
		Host.Run(1.2f);
		Assert.Same(boy, Active);
		Host.Trigger(boy, GameObject.Find("Triggers/CutSceneTrigger"));
		Host.Run(3f);
		Assert.False(Game.Shows("Girl"));
		Assert.Equal("m5_intro", GameObject.Find("SOUNDS/Background").audio.clip.name);
		// After the intro the score reads 30, the barrier object is gone, the girl is back in
		// control and the background switches to the fight music.
		Host.Run(27f);
		Assert.True(Game.Shows("Score: 30"));
		Assert.Null(GameObject.Find("DoNotPass"));
		Assert.Same(girl, Active);
		Assert.Equal("m5_fight", GameObject.Find("SOUNDS/Background").audio.clip.name);

		Invisible();
		// Each drained battery adds 25 points, so four take 30 to 130; with all four drained the
		// girl disappears into the boss's cut scene.
		Drain(0, 1, 2, 3);
		Host.Run(21f);
		Assert.Equal(130, PlayerStats.getInstance().points);
		Assert.False(Game.Shows("Girl"));
		// 22 s later the boss and the trigger cube are gone and the stairs' last step has settled
		// at y = -0.5.
		Host.Run(22f);
		Assert.Null(GameObject.Find("M5_Boss"));
		Assert.Null(GameObject.Find("Triggers/Cube"));
		Assert.Equal(-0.5f, GameObject.Find("M5/stairs/left/s_9").transform.position.y, 3);
		Assert.True(Game.Shows("Girl"));

		// ScorePost returns the score request sent during the action; the girl's entry into the
		// teleport passes control to the boy, and his entry starts the ending that posts 130 and
		// reaches the menu within 9 s.
		string post = Game.ScorePost(() => {
			Host.Trigger(girl, GameObject.Find("TimeMachine/tm_teleport"));
			Host.Run(1.5f);
			Assert.Same(boy, Active);
			Host.Trigger(boy, GameObject.Find("TimeMachine/tm_teleport"));
			Host.Run(1.5f);
		});
		Assert.EndsWith("points=130", post);
		Host.Run(9f);
		Assert.Equal("menu", Host.Scene);
	}

	[Fact]
	public void ABombHitReloadsTheMissionAndTheBatteriesDrainedBeforeCountAfresh()
	{
		Reload();
		Invisible();
		// Two batteries from 0 points give 2 × 25 = 50.
		Drain(0, 1);
		Host.Run(21f);
		Assert.Equal(50, PlayerStats.getInstance().points);

		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		GameObject boy = Game.Hero("Boy");
		Assert.Same(boy, Active);
		// Entering and then staying in the boss's ray makes it fire; within 2.2 s a bomb exists,
		// and 2 s later it has flown to within 2 units of the boy.
		Host.Trigger(boy, GameObject.Find("M5_Boss/BossRaycast"));
		Host.TriggerStay(boy, GameObject.Find("M5_Boss/BossRaycast"));
		Host.Run(2.2f);
		Assert.NotNull(Bomb());
		Host.Run(2f);
		Assert.True(Vector3.Distance(Bomb().transform.position, boy.transform.position) < 2f);
		Host.Trigger(Bomb().gameObject, boy);
		// A bomb hit destroys the boy and reloads the mission: the 50 points earned before the hit
		// stay, and the girl is back at her girl_1 mark.
		Host.Run(4.3f);
		Assert.True(boy == null);
		Assert.True(Game.Shows("Score: 50"));
		Assert.Equal(GameObject.Find("girl_1").transform.position, Game.Hero("Girl").transform.position);

		Invisible();
		// Two more batteries after the reload bring 100 points but no cut scene; draining 0 and 1
		// again then ends the fight, so only batteries drained since the latest load count toward
		// the four.
		Drain(2, 3);
		Host.Run(21f);
		Assert.Equal(100, PlayerStats.getInstance().points);
		Assert.True(Game.Shows("Girl"));
		Assert.NotNull(GameObject.Find("M5_Boss").GetComponent<M5_Boss>());
		Drain(0, 1);
		Host.Run(21f);
		Assert.False(Game.Shows("Girl"));
	}

	[Fact]
	public void TheBossFiresAtAHeroInItsRayButNotAtTheInvisibleGirlUntilTheScannerEndsHerInvisibility()
	{
		Reload();
		GameObject girl = Game.Hero("Girl"), ray = GameObject.Find("M5_Boss/BossRaycast");
		Invisible();
		// An invisible girl staying in the ray draws no bomb in 3 s.
		Host.TriggerStay(girl, ray);
		Host.Run(3f);
		Assert.Null(Bomb());

		// The scanner's laser ends her invisibility within 0.6 s.
		Host.Trigger(girl, GameObject.Find("M5/machine/scanner/laser"));
		Host.Run(0.6f);
		Assert.False(PlayerMethods.Instance.IsInvisible);
		Host.TriggerStay(girl, ray);
		Host.Run(2.2f);
		Transform boss = GameObject.Find("M5_Boss").transform;
		Vector3 toGirl = girl.transform.position - boss.position;
		// A dot product above 0.999 on the flattened direction means the boss faces her to within
		// about 2.6 degrees.
		Assert.True(Vector3.Dot(boss.forward, new Vector3(toGirl.x, 0f, toGirl.z).normalized) > 0.999f);
		Assert.True(Vector3.Distance(Bomb().transform.position, girl.transform.position) > 2f);

		// A bomb that explodes away from the hero, or on the scanner's laser, does no harm.
		M5_BossBullet first = Bomb();
		// A bomb set off on a battery platform, away from the girl, does not set the failing flag.
		Host.Trigger(first.gameObject, GameObject.Find("M5/machine/batery_0/b_platform"));
		Host.Run(0.5f);
		Assert.False(DataMissions.Instance.isFaillingM5);
		// Waits up to 240 frames for a bomb other than the first, the boss's next shot.
		for (int i = 0; i < 240 && (Bomb() == null || Bomb() == first); i++) Host.Frame();
		Host.Run(2f);
		Assert.True(Vector3.Distance(Bomb().transform.position, girl.transform.position) < 2f);
		// Even within 2 units of the girl, a bomb set off on the scanner's laser leaves the scene
		// loaded and the girl in control.
		Host.Trigger(Bomb().gameObject, GameObject.Find("M5/machine/scanner/laser"));
		Host.Run(4f);
		Assert.Equal("mission_5", Host.Scene);
		Assert.Same(girl, Active);
	}

	[Fact]
	public void LaserTrapsPushTheHeroBackAcrossTheirLineAndCostTwoPoints()
	{
		Reload();
		// The wall laser pushes the girl to 2 units before its z, the tunnel laser to 2 units past
		// its z, and the two hits cost 2 points each: 10 - 4 = 6.
		PlayerStats.getInstance().points = 10;
		GameObject girl = Game.Hero("Girl");
		Transform wall = GameObject.Find("Lasers/Laser_").transform, tunnel = GameObject.Find("Lasers/Laser").transform;
		Host.Trigger(girl, wall.gameObject);
		Assert.Equal(wall.position.z - 2f, girl.transform.position.z, 3);
		girl.transform.position = new Vector3(0f, 0f, tunnel.position.z + 1f);
		Host.Trigger(girl, tunnel.gameObject);
		Assert.Equal(tunnel.position.z + 2f, girl.transform.position.z, 3);
		Assert.Equal(6, PlayerStats.getInstance().points);
	}

	[Fact]
	public void ABatteryDrainsWhileStoodOnAndRefillsUpToItsLevelWhenTheRayFloorEndsTheStealing()
	{
		Reload();
		Invisible();
		// Ten seconds on battery 0 bring it from 0.43 to between 0.1 and 0.3, and battery 1 stays
		// full.
		Drain(0);
		Host.Run(10f);
		float drained = Energy(0).localScale.y;
		Assert.InRange(drained, 0.1f, 0.3f);
		Assert.Equal(0.43f, Energy(1).localScale.y, 3);
		// Touching the boss's ray collider ends the drain; over the next 10 s battery 0 refills by
		// at least 0.02 without passing its 0.43 level.
		Host.ControllerHit(Active, GameObject.Find("M5_Boss/boss_ray_collider"));
		Host.Run(10f);
		Assert.InRange(Energy(0).localScale.y, drained + 0.02f, 0.43f);
		Assert.False(DataMissions.Instance.isInBossRay);
	}
}
