// The "mission_5" scene: the heroes' marks and the cameras' points of the intro, the cut scene and the
// ending; M5 (the pillar collapse it plays at the start, the six pillars, the machine with its
// scanner laser and four batteries, the two stairs of ten steps), the cut-scene trigger, the barrier
// and its three lasers, Rusty, the boss with its parts, its gun (BossTarget), its helmet and its ray
// (a trigger, and the floor it lights), the walls before the stairs, the laser traps, the time
// machine and its teleport, the boss's bomb and the other effects, and the mission's script and
// voices. Places are rough: the host raises the contacts.
using UnityEngine;

public static class Mission5Scene
{
	public static void Build()
	{
		MissionScene.Build(MissionScene.Hud);
		Heroes.Build();
		Scenes.Clips(new GameObject("M5_VoiceStorage").AddComponent<M5_VoiceStorage>(), 1f);
		ParticlesEffects effects = GameObject.Find("ParticleEffects").GetComponent<ParticlesEffects>();
		effects.laserHit = MissionScene.Effect("laserHit");
		effects.dust = MissionScene.Effect("dust");
		// The bomb shows a picture, so the screen lists it (by its name, a number) while it flies.
		GameObject bomb = new GameObject("bomb", typeof(MeshRenderer), typeof(SphereCollider), typeof(M5_BossBullet));
		bomb.renderer.material.mainTexture = Scenes.Image("boss_bomb");
		effects.bossBullet = Scenes.Prefab(bomb);

		GameObject targets = GameObject.Find("Targets");
		for (int i = 0; i < 2; i++) {
			Scenes.Child(targets, "boy_" + i).transform.position = new Vector3(-1f, 0f, 12f * i);
			Scenes.Child(targets, "girl_" + i).transform.position = new Vector3(1f, 0f, 12f * i);
			Scenes.Child(targets, "rusty_" + (i + 1)).transform.position = new Vector3(3f, 0f, 16f + 10f * i);
		}
		for (int i = 0; i < 6; i++) Scenes.Child(targets, "cam_" + i).transform.position = new Vector3(0f, 3f, 6f + 6f * i);
		GameObject cutScene = new GameObject("CutScene");
		for (int i = 0; i < 4; i++) Scenes.Child(cutScene, "cam_" + i).transform.position = new Vector3(0f, 5f, 20f + 4f * i);

		GameObject level = new GameObject("M5", typeof(Animation));
		level.animation.clip = new AnimationClip { name = "collapse", length = 2f };
		for (int i = 0; i < 6; i++) Scenes.Child(level, "piller_" + i, typeof(MeshRenderer), typeof(MeshCollider)).transform.position = new Vector3(-10f + 4f * i, 0f, 20f);
		GameObject machine = Scenes.Child(level, "machine");
		GameObject scanner = Scenes.Child(machine, "scanner");
		scanner.transform.position = new Vector3(0f, 0f, 30f);
		Scenes.Child(scanner, "laser", typeof(MeshRenderer), typeof(BoxCollider)).transform.localScale = new Vector3(8f, 0.1f, 0.1f);
		for (int i = 0; i < 4; i++) {
			GameObject battery = Scenes.Child(machine, "batery_" + i);
			battery.transform.position = new Vector3(-9f + 6f * i, 0f, 34f);
			Scenes.Child(battery, "b_energy", typeof(MeshRenderer)).transform.localScale = new Vector3(1f, 0.43f, 1f);
			Scenes.Child(battery, "b_glass", typeof(MeshRenderer));
			Scenes.Child(battery, "b_platform", typeof(MeshRenderer), typeof(BoxCollider)).transform.localPosition = new Vector3(0f, -0.5f, -2f);
		}
		GameObject stairs = Scenes.Child(level, "stairs");
		foreach (string side in new[] { "left", "right" }) {
			GameObject steps = Scenes.Child(stairs, side);
			for (int i = 0; i < 10; i++) Scenes.Child(steps, "s_" + i, typeof(MeshRenderer), typeof(BoxCollider)).transform.position = new Vector3(side == "left" ? -4f : 4f, -5f, 40f + i);
		}

		GameObject triggers = GameObject.Find("Triggers");
		MissionScene.Trigger(triggers, "CutSceneTrigger", typeof(M5_TriggerCutScene)).transform.position = new Vector3(0f, 0f, 8f);
		new GameObject("DoNotPass", typeof(BoxCollider)).transform.position = new Vector3(0f, 0f, 14f);
		for (int i = 1; i <= 3; i++) new GameObject("Laser" + i, typeof(MeshRenderer)).transform.position = new Vector3(-4f + 2f * i, 1f, 14f);
		GameObject rusty = new GameObject("Rusty", typeof(Animation));
		Scenes.Child(rusty, "root", typeof(MeshRenderer));
		Scenes.Child(rusty, "light", typeof(Light)).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		rusty.transform.position = new Vector3(3f, 0f, 10f);

		GameObject boss = new GameObject("M5_Boss", typeof(Animation), typeof(MeshRenderer));
		boss.transform.position = new Vector3(0f, 0f, 50f);
		foreach (string clip in new[] { "Idle", "IdleShoot", "Shoot", "Attack" }) boss.animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
		for (int i = 0; i < 3; i++) Scenes.Child(boss, "part_" + i, typeof(MeshRenderer)).transform.localPosition = new Vector3(-2f + 2f * i, 3f, 0f);
		GameObject gun = Scenes.Child(boss, "gun");
		gun.tag = "BossTarget";
		gun.transform.localPosition = new Vector3(0f, 4f, -2f);
		new GameObject("Helmet", typeof(MeshRenderer)).transform.position = new Vector3(0f, 6f, 50f);
		GameObject rayFloor = Scenes.Child(boss, "boss_ray_collider", typeof(BoxCollider));
		rayFloor.transform.localPosition = new Vector3(0f, -0.5f, -20f);
		rayFloor.transform.localScale = new Vector3(30f, 1f, 4f);
		GameObject ray = MissionScene.Trigger(boss, "BossRaycast");
		ray.transform.localPosition = new Vector3(0f, 1f, -16f);
		ray.transform.localScale = new Vector3(30f, 2f, 4f);

		for (int i = 0; i < 2; i++) Scenes.Child(triggers, "Cube", typeof(BoxCollider)).transform.position = new Vector3(i == 0 ? -4f : 4f, 0f, 39f);
		GameObject lasers = new GameObject("Lasers");
		string[] trapNames = { "Laser", "Laser_", "Laser_" };
		for (int i = 0; i < 3; i++) {
			GameObject trap = MissionScene.Trigger(lasers, trapNames[i], typeof(LineRenderer), typeof(M5_LaserTrap));
			// The beam runs along the trap's forward, across the way (world x); it pushes along its x.
			trap.transform.position = new Vector3(-4f, 0f, 24f + 3f * i);
			trap.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			trap.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 8f);
			trap.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 4f);
		}

		GameObject timeMachine = new GameObject("TimeMachine");
		timeMachine.transform.position = new Vector3(0f, 5f, 52f);
		foreach (string part in new[] { "tm_tm", "tm_pCube1", "tm_pSphere1" }) Scenes.Child(timeMachine, part, typeof(MeshRenderer));
		MissionScene.Trigger(timeMachine, "tm_teleport", typeof(MeshRenderer), typeof(M5_MachineTeleport));

		M5_Script script = new GameObject("M5_Script").AddComponent<M5_Script>();
		script.M5_IntroSound = Scenes.Clip("m5_intro", 30f);
		script.M5_BackSound = Scenes.Clip("m5_background", 60f);
		script.M5_FightSound = Scenes.Clip("m5_fight", 60f);
		script.M5_DoneSound = Scenes.Clip("m5_done", 60f);
	}
}
