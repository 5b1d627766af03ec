// The "mission_4" scene: the heroes' marks and the cameras' points of the intro, Rusty, the ground,
// two generator platforms (the entry trigger, the spinner with its six fuses that show the words,
// the view points and the target the aim measures to, the laser arms with their four lasers, the
// doors and the robots with their shooters), the teleporters, the crosshair, the aiming laser and
// the mission's script and voices (Rusty's, the heroes' and the 17 spoken sentences). Places are
// rough: the host raises the contacts.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class Mission4Scene
{
	public static void Build()
	{
		MissionScene.Build(MissionScene.Hud);
		Heroes.Build();
		M4_VoiceStorage voices = new GameObject("M4_VoiceStorage").AddComponent<M4_VoiceStorage>();
		Scenes.Clips(voices, 1f);
		voices.sentences = new AudioClip[17];
		for (int i = 0; i < 17; i++) voices.sentences[i] = Scenes.Clip("sentence_" + (i + 1), 2f);

		GameObject targets = GameObject.Find("Targets");
		for (int i = 0; i < 2; i++) {
			Scenes.Child(targets, "boy_" + i).transform.position = new Vector3(-1f, 0f, 4f * i);
			Scenes.Child(targets, "girl_" + i).transform.position = new Vector3(1f, 0f, 4f * i);
		}
		float[] rustyZ = { 12f, 8f, 8f, 30f };
		for (int i = 0; i < 4; i++) Scenes.Child(targets, "rusty_" + i).transform.position = new Vector3(i < 2 ? 0f : 3f, 0f, rustyZ[i]);
		for (int i = 0; i < 6; i++) Scenes.Child(targets, "cam_" + i).transform.position = new Vector3(0f, 3f, -6f + 2f * i);

		GameObject rusty = new GameObject("Rusty", typeof(Animation));
		Scenes.Child(rusty, "root", typeof(MeshRenderer));
		rusty.transform.position = new Vector3(0f, 0f, 40f);

		GameObject level = new GameObject("M4");
		GameObject ground = Scenes.Child(level, "ground", typeof(BoxCollider));
		ground.transform.position = new Vector3(10f, -0.5f, 30f);
		ground.transform.localScale = new Vector3(60f, 1f, 100f);
		for (int i = 0; i < 2; i++) Platform(level, i, new Vector3(20f * i, 0f, 14f));
		MissionScene.Teleporters(50f);

		GUIRoot crosshairRoot = Gui.Root("CrosshairRoot");
		crosshairRoot.enabled = false;
		GameObject laser = new GameObject("Laser", typeof(ParticleEmitter), typeof(ParticleRenderer), typeof(LaserShooter), typeof(BoxCollider));
		laser.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
		laser.collider.isTrigger = true;

		Mission4 script = new GameObject("Mission4").AddComponent<Mission4>();
		script.crosshairRoot = crosshairRoot;
		script.crosshairImmage = Gui.Image(crosshairRoot, "crosshair", 0, 0, 32, 32);
		script.LaserPrefab = Scenes.Prefab(laser).gameObject;
		script.M4_StartSound = Scenes.Clip("m4_start", 30f);
		script.M4_BackSound = Scenes.Clip("m4_background", 60f);
	}

	/// <summary>A generator platform: the boy aims from its view points (1 and 2 units before the
	/// entry) at the spinner's front fuse; the fuses sit round the spinner, one every 60 degrees.</summary>
	static void Platform(GameObject level, int n, Vector3 at)
	{
		GameObject go = Scenes.Child(level, "platform_" + n);
		go.transform.position = at;
		GeneratorPlatform platform = go.AddComponent<GeneratorPlatform>();
		MissionScene.Trigger(go, "platformEnter").transform.localScale = new Vector3(4f, 1f, 1f);

		platform.mainSpinner = Scenes.Child(go, "spinner");
		platform.mainSpinner.transform.localPosition = new Vector3(0f, 2f, 3f);
		platform.fuses = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject fuse = platform.fuses[i] = Scenes.Child(platform.mainSpinner, "text_" + i, typeof(MeshRenderer), typeof(BoxCollider));
			fuse.transform.localRotation = Quaternion.Euler(0f, -60f * i, 0f);
			fuse.transform.localPosition = fuse.transform.localRotation * new Vector3(0f, 0f, -1f);
			fuse.transform.localScale = new Vector3(1f, 0.6f, 0.1f);
		}
		platform.targetPoint = Scenes.Child(go, "target").transform;
		platform.targetPoint.localPosition = platform.mainSpinner.transform.localPosition;
		platform.viewPoints = new Transform[2];
		for (int i = 0; i < 2; i++) {
			platform.viewPoints[i] = Scenes.Child(go, "view_" + i).transform;
			platform.viewPoints[i].localPosition = new Vector3(0f, 2f, -1f - i);
		}

		platform.laserArms = new GameObject[2];
		platform.lasers = new GameObject[4];
		for (int i = 0; i < 2; i++) {
			GameObject arm = platform.laserArms[i] = Scenes.Child(go, "laserArm_" + i);
			arm.transform.localPosition = new Vector3(i == 0 ? -3f : 3f, 1f, 0f);
			for (int j = 0; j < 2; j++) {
				GameObject beam = platform.lasers[2 * i + j] = MissionScene.Trigger(arm, "laser");
				beam.AddComponent<MeshRenderer>();
				beam.transform.localScale = new Vector3(0.1f, 0.1f, 4f);
			}
		}

		platform.doors = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			platform.doors[i] = Scenes.Child(go, "door_" + i, typeof(MeshRenderer));
			platform.doors[i].transform.localPosition = new Vector3(-4.5f + 3f * i, 0f, 6f);
		}
		platform.robots = new GameObject[2];
		platform.shooters = new ParticleEmitter[2];
		for (int i = 0; i < 2; i++) {
			GameObject robot = platform.robots[i] = Scenes.Child(go, "robot_" + i, typeof(MeshRenderer), typeof(Animation));
			robot.transform.localPosition = new Vector3(i == 0 ? -2f : 2f, -2f, 6f);
			AnimationClip shoot = new AnimationClip { name = "Shoot", length = 0.5f };
			robot.animation.AddClip(shoot, "Shoot");
			robot.animation.clip = shoot;
			platform.shooters[i] = Scenes.Child(robot, "shooter", typeof(ParticleEmitter), typeof(ParticleRenderer)).particleEmitter;
			platform.shooters[i].emit = false;
		}
	}
}
