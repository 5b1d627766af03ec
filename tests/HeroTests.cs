// The heroes in a mission as the Player sets them up: moving, the camera, animations and footsteps,
// passing control between boy and girl, the boy's bracer, the girl's belt, and the hazards and pads.
using UnityEngine;
using Xunit;

public class HeroTests
{
	/// <summary>
	/// The AudioSource on the hero's named child object, such as SoundEffects or SoundVoices.
	/// </summary>
	static AudioSource Sound(GameObject hero, string source) { return hero.transform.Find(source).audio; }

	[Fact]
	public void KeysMoveTheHeroTheCameraFollowsAndAnimationsAndFootstepsFollowTheState()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy");
		Vector3 start = boy.transform.position;

		// Holding W for 1 s should move the boy 4.5–5.5 units along +z, about 5 units a second.
		Host.KeyDown(KeyCode.W);
		Host.Run(1f);
		Assert.InRange(boy.transform.position.z - start.z, 4.5f, 5.5f);
		Assert.Equal(TP_Animator.CharacterState.RunForward, TP_Animator.Instance.State);
		Assert.True(boy.animation.IsPlaying("RunForward"));
		Assert.Equal("eff_GrassRun", Sound(boy, "SoundEffects").clip.name);
		Assert.True(Sound(boy, "SoundEffects").isPlaying);
		// The camera is expected to keep about 5 units from the boy's targetLookAt child.
		Assert.InRange(Vector3.Distance(Camera.main.transform.position, boy.transform.Find("targetLookAt").position), 4.9f, 5.1f);

		// Shift while moving forward switches to walking, with its own footstep clip.
		Host.KeyDown(KeyCode.LeftShift);
		Host.Run(0.5f);
		Assert.Equal(TP_Animator.CharacterState.WalkForward, TP_Animator.Instance.State);
		Assert.Equal("eff_GrassWalk", Sound(boy, "SoundEffects").clip.name);
		Host.KeyUp(KeyCode.W);
		Host.KeyUp(KeyCode.LeftShift);
		// Within 0.2 s of releasing both keys, the boy is Idle and the footsteps have stopped.
		Host.Run(0.2f);
		Assert.Equal(TP_Animator.CharacterState.Idle, TP_Animator.Instance.State);
		Assert.False(Sound(boy, "SoundEffects").isPlaying);

		// The Jumping state and the voice begin on the very next frame. He is over 0.5 units up at
		// 0.3 s and back at his start height, to 3 decimals, by 1.3 s.
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.Equal(TP_Animator.CharacterState.Jumping, TP_Animator.Instance.State);
		Assert.True(Sound(boy, "SoundVoices").isPlaying);
		Host.Run(0.3f);
		Assert.True(boy.transform.position.y > start.y + 0.5f);
		Host.Run(1f);
		Assert.Equal(start.y, boy.transform.position.y, 3);
		Assert.Equal(TP_Animator.CharacterState.Idle, TP_Animator.Instance.State);

		// Off a ledge: a long fall, then the landing.
		boy.transform.position += new Vector3(0f, 3f, 0f);
		// Lifted 3 units, the boy is Falling within 0.4 s. Frames then run until that state ends,
		// which is expected to be a Landing at the start height, followed by Idle 0.4 s later.
		Host.Run(0.4f);
		Assert.Equal(TP_Animator.CharacterState.Falling, TP_Animator.Instance.State);
		while (TP_Animator.Instance.State == TP_Animator.CharacterState.Falling) Host.Frame();
		Assert.Equal(start.y, boy.transform.position.y, 3);
		Assert.Equal(TP_Animator.CharacterState.Landing, TP_Animator.Instance.State);
		Assert.True(boy.animation.IsPlaying("Landing"));
		Host.Run(0.4f);
		Assert.Equal(TP_Animator.CharacterState.Idle, TP_Animator.Instance.State);
	}

	/// <summary>Which hero has control: the controller, the motor, the camera's target and the
	/// mission's active hero; the other stands idle with its box collider.</summary>
	static void AssertControl(GameObject active, GameObject idle)
	{
		Assert.NotNull(active.GetComponent<CharacterController>());
		Assert.Same(active, TP_Motor.Instance.gameObject);
		Assert.Same(active.transform.Find("targetLookAt"), TP_Camera.Instance.TargetLookAt);
		Assert.Same(active, DataMissions.Instance.activCharacter);
		// The idle hero loses its CharacterController and TP_Controller but keeps a BoxCollider,
		// so it still blocks and triggers.
		Assert.Null(idle.GetComponent<CharacterController>());
		Assert.Null(idle.GetComponent<TP_Controller>());
		Assert.NotNull(idle.GetComponent<BoxCollider>());
	}

	[Fact]
	public void TabAndTheHudButtonsPassControlBetweenTheHeroes()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy"), girl = Game.Hero("Girl");
		AssertControl(boy, girl);

		// Tab gives the girl control. The boy gets CharacterInactive and a 0.3 × 3 × 0.3 box, and
		// the camera's audio plays.
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		AssertControl(girl, boy);
		Assert.NotNull(boy.GetComponent<CharacterInactive>());
		Assert.Equal(new Vector3(0.3f, 3f, 0.3f), boy.GetComponent<BoxCollider>().size);
		Assert.True(Camera.main.audio.isPlaying);

		// Only the active girl moves, so after 0.5 s of W she stands over 2 units ahead of the
		// boy.
		Host.KeyDown(KeyCode.W);
		Host.Run(0.5f);
		Host.KeyUp(KeyCode.W);
		Assert.True(girl.transform.position.z > boy.transform.position.z + 2f);

		// The HUD button passes control back, and CharacterInactive moves from the boy to the
		// girl.
		Game.Click("Boy");
		AssertControl(boy, girl);
		Assert.NotNull(girl.GetComponent<CharacterInactive>());
		Assert.Null(boy.GetComponent<CharacterInactive>());
		Game.Click("Girl");
		AssertControl(girl, boy);
	}

	[Fact]
	public void ControlPassesOnlyFromAGroundedHeroWithTheMouseUpWhileSwitchingIsAllowed()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy"), girl = Game.Hero("Girl");
		// Tab pressed in mid-jump is dropped, not deferred: a second later, after he has landed,
		// the boy still has control.
		Host.Press(KeyCode.Space);
		Host.Frame();
		Host.Press(KeyCode.Tab);
		Host.Run(1f);
		AssertControl(boy, girl);

		// Tab is refused while the mouse button is held, and also while InGameMenu.menuEnabled is
		// false.
		Host.KeyDown(KeyCode.Mouse0);
		Host.Press(KeyCode.Tab);
		Host.Frame();
		Host.KeyUp(KeyCode.Mouse0);
		InGameMenu.menuEnabled = false;
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		InGameMenu.menuEnabled = true;
		// With IsCharacterEnable false, the Girl button does nothing and the motor is off.
		CharacterManager.Instance.IsCharacterEnable = false;
		Game.Click("Girl");
		AssertControl(boy, girl);
		Assert.False(TP_Motor.Instance.enabled);

		// Once re-enabled, the Boy button keeps control with the boy, and Tab passes it again.
		// This shows the earlier refusals came from those conditions.
		CharacterManager.Instance.IsCharacterEnable = true;
		Game.Click("Boy");
		AssertControl(boy, girl);
		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		AssertControl(girl, boy);
	}

	[Fact]
	public void TheBoysBracerFiresWhileTheMouseIsHeldAndTheBeamSlowsARotor()
	{
		Game.NewHeroes();
		PlayerMethods.Instance.SetBracer();
		// A rotor with a MeshCollider, under a parent named propeller, for the beam to hit.
		GameObject rotor = new GameObject("rotor", typeof(MeshCollider), typeof(M3_LaserPropeller));
		rotor.transform.parent = new GameObject("propeller").transform;
		rotor.transform.position = new Vector3(-1f, 1f, 14f);
		Host.Run(0.2f);
		LaserShot laser = GameObject.Find("Bracer/LaserShot").GetComponent<LaserShot>();
		GameObject beam = GameObject.Find("Bracer/bracer_collider");

		// A 0.3 s hold fires nothing. Under a longer hold, Using and Shoot start by 0.4 s, and the
		// laser, collider, flag and sound are on by 0.6 s.
		Game.Hold(KeyCode.Mouse0, 0.3f);
		Assert.False(laser.enabled);

		Host.KeyDown(KeyCode.Mouse0);
		Host.Run(0.4f);
		Assert.Equal(TP_Animator.CharacterState.Using, TP_Animator.Instance.State);
		Assert.True(Game.Hero("Boy").animation.IsPlaying("Shoot"));
		Host.Run(0.2f);
		Assert.True(laser.enabled);
		Assert.True(beam.collider.enabled);
		Assert.True(DataMissions.Instance.isBracerActiv);
		Assert.Equal("eff_ShootLaser", GameObject.Find("Bracer").audio.clip.name);
		Assert.True(GameObject.Find("Bracer").audio.isPlaying);

		// While the beam touches the rotor, the laser ends at the rotor, and the rotor's
		// MAX_SpeedRotation falls within 350–420 after 1 s.
		Host.Trigger(beam, rotor);
		Host.Run(1f);
		Assert.Equal(rotor.transform.position, laser.endPoint);
		Assert.InRange(rotor.GetComponent<M3_LaserPropeller>().MAX_SpeedRotation, 350f, 420f);

		// Releasing the mouse stops the laser within 0.2 s, yet the state stays Using until
		// EndShoot has played.
		Host.KeyUp(KeyCode.Mouse0);
		Host.Run(0.2f);
		Assert.False(laser.enabled);
		Assert.False(beam.collider.enabled);
		Assert.False(DataMissions.Instance.isBracerActiv);
		// He lowers the bracer before he stands idle.
		Assert.Equal(TP_Animator.CharacterState.Using, TP_Animator.Instance.State);
		Assert.True(Game.Hero("Boy").animation.IsPlaying("EndShoot"));
		Host.Run(0.4f);
		Assert.Equal(TP_Animator.CharacterState.Idle, TP_Animator.Instance.State);
	}

	[Fact]
	public void TheGirlsBeltTurnsHerInvisibleForItsDurationWithTheTimeLeftShown()
	{
		Game.NewHeroes();
		PlayerMethods.Instance.SetBelt();
		// The HUD button gives the girl control before the belt is used.
		Game.Click("Girl");
		GameObject girl = Game.Hero("Girl");
		Host.Press(KeyCode.Mouse0);
		// She is not yet invisible 0.5 s after the click, but she is by 1.5 s.
		Host.Run(0.5f);
		Assert.False(PlayerMethods.Instance.IsInvisible);
		Host.Run(1f);

		Assert.True(PlayerMethods.Instance.IsInvisible);
		// While she is invisible, a Water component sits on her pelvis and the belt mesh is
		// hidden.
		Assert.NotNull(girl.transform.Find("Bip01/Bip01 Pelvis").GetComponent<Water>());
		Assert.False(girl.transform.Find("Bip01/Belt/belt").renderer.enabled);
		Assert.Equal("eff_Invisible", GameObject.Find("Belt").audio.clip.name);
		// About 11.5 s in, the time-left bar is 50–60 wide. About 21.5 s in, everything is
		// restored and the bar is gone.
		Host.Run(10f);
		Host.Frame();
		Assert.InRange(Game.Drawn("invisibility_bar").width, 50f, 60f);

		Host.Run(10f);
		Assert.False(PlayerMethods.Instance.IsInvisible);
		Assert.Null(girl.transform.Find("Bip01/Bip01 Pelvis").GetComponent<Water>());
		Assert.True(girl.transform.Find("Bip01/Belt/belt").renderer.enabled);
		Assert.False(Game.Shows("invisibility_bar"));
	}

	[Fact]
	public void FallingIntoTheDeathPlatformScreamsDestroysTheHeroAndReloadsTheMission()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy");
		// The DeathSound trigger stops the camera and plays the boy's scream before any platform
		// is reached.
		Host.Trigger(boy, GameObject.Find("Triggers/DeathSound"));
		Host.Run(0.3f);
		Assert.False(TP_Camera.Instance.enabled);
		Assert.Equal("eff_BoyAhhh", Sound(boy, "SoundVoices").clip.name);
		Assert.True(Sound(boy, "SoundVoices").isPlaying);

		// Held across the reload. After destruction, Unity objects compare equal to null.
		GameObject script = GameObject.Find("M1_Script");
		// The boy is destroyed on the next frame. By 2.2 s, mission_1 has been loaded again with a
		// new Boy and without the old script.
		Host.Trigger(boy, GameObject.Find("Triggers/deathPlatform"));
		Host.Frame();
		Assert.True(boy == null);
		Host.Run(2.2f);
		Assert.True(script == null);
		Assert.Equal("mission_1", Host.Scene);
		Assert.NotNull(Game.Hero("Boy"));
	}

	[Fact]
	public void ADeathPlatformOutsideMissionTwoResetsThePointsAndReloadsAndOnlyDestroysOtherThings()
	{
		Game.NewHeroes();
		PlayerStats.getInstance().points = 80;
		GameObject platform = new GameObject("platform", typeof(BoxCollider), typeof(DeathPlatform));
		GameObject stone = new GameObject("stone", typeof(BoxCollider));
		// Any other object is destroyed within 2.5 s, and the platform remains.
		Host.Trigger(stone, platform);
		Host.Run(2.5f);
		Assert.True(stone == null);
		Assert.NotNull(GameObject.Find("platform"));

		// A hero on the platform reloads mission_1, which removes the added platform, and the 80
		// points go to 0.
		Host.Trigger(Game.Hero("Boy"), platform);
		Host.Run(2.5f);
		Assert.Null(GameObject.Find("platform"));
		Assert.Equal("mission_1", Host.Scene);
		Assert.Equal(0, PlayerStats.getInstance().points);
	}

	[Fact]
	public void TeleporterPadsGlowWhileAHeroStandsOnThemAndFlagWhichPadIsTaken()
	{
		Game.NewHeroes();
		GameObject pad = GameObject.Find("TeleporterOne/pad"), boy = Game.Hero("Boy");
		// Before anyone steps on the pad, its idle effect emits.
		Assert.True(GameObject.Find("TeleporterOne/eff_idle").particleEmitter.emit);

		// Enter followed by stay flags only pad one, plays the pad's sound and swaps the idle
		// effect for the teleport effect. Exit reverses all three.
		Host.Trigger(boy, pad);
		Host.TriggerStay(boy, pad);
		Assert.True(DataMissions.Instance.isInTeleportOne);
		Assert.False(DataMissions.Instance.isInTeleportTwo);
		Assert.True(pad.audio.isPlaying);
		Assert.False(GameObject.Find("TeleporterOne/eff_idle").particleEmitter.emit);
		Assert.True(GameObject.Find("TeleporterOne/eff_teleport").particleEmitter.emit);

		Host.TriggerExit(boy, pad);
		Assert.False(DataMissions.Instance.isInTeleportOne);
		Assert.False(pad.audio.isPlaying);
		Assert.True(GameObject.Find("TeleporterOne/eff_idle").particleEmitter.emit);
	}

	/// <summary>A script that listens to a hero's trigger events.</summary>
	class Listener : MonoBehaviour
	{
		public int heard;
		public EventDetails last;

		/// <summary>
		/// Found by name: addListener is given this method's name as a string.
		/// </summary>
		void Entered(EventDetails details) { heard++; last = details; }
	}

	[Fact]
	public void TriggerEventsReachTheirListenersOnceEachWhileEnabled()
	{
		Game.NewHeroes();
		GameObject boy = Game.Hero("Boy");
		TriggerEvent events = boy.AddComponent<TriggerEvent>();
		Listener listener = new GameObject("Listener").AddComponent<Listener>();
		events.addListener(listener.gameObject, "Entered", TriggerEvent.TRIGGER_ENTER);
		// Adding the same listener, method and event twice leaves one entry.
		events.addListener(listener.gameObject, "Entered", TriggerEvent.TRIGGER_ENTER);
		Assert.Equal(1, events.listenerCount);

		GameObject pad = GameObject.Find("TeleporterTwo/pad");
		// Enter and stay together reach the listener once. The details name the boy, "tEnter", the
		// TriggerEvent itself and the pad's collider.
		Host.Trigger(boy, pad);
		Host.TriggerStay(boy, pad);
		Assert.Equal(1, listener.heard);
		Assert.Same(boy, listener.last.target);
		Assert.Equal("tEnter", listener.last.type);
		Assert.Same(events, listener.last.unityEvent);
		Assert.Same(pad.collider, events.trigger);

		// No call arrives while events are disabled or after the listener is removed, so the count
		// stays 1.
		events.eventEnabled = false;
		Host.Trigger(boy, pad);
		events.eventEnabled = true;
		events.removeListener(listener.gameObject, "Entered", TriggerEvent.TRIGGER_ENTER);
		Host.Trigger(boy, pad);
		Assert.Equal(1, listener.heard);
	}
}
