// The "mission_2" scene: seven plates that M2_Script stacks 3.5 apart, each with its ground
// ("platform"); the five middle ones with a simon panel of four buttons (each with its text) hanging
// at the near edge, and before it, on the plate below, the trigger plate where a hero stands to click
// them; the plates' light groups, the pushed box and its pair of teleport pads, the death platform
// with its scream trigger, the finish trigger, the outro's new skills, lights, lightning bolts and
// shot box, the two teleporter pads, the heroes' marks, the respawn marks and camera points of each
// plate, and the mission's script and voices. Places are rough: the host raises the contacts.
using UnityEngine;

public static class Mission2Scene
{
	public static void Build()
	{
		MissionScene.Build(MissionScene.Hud);
		Heroes.Build();
		Scenes.Clips(new GameObject("M2_VoiceStorage").AddComponent<M2_VoiceStorage>(), 1f);

		GameObject targets = GameObject.Find("Targets");
		float[] markZ = { 1f, 30f, 34f, 38.5f };
		for (int i = 0; i < 4; i++) {
			float y = i == 0 ? 0f : 21f;
			Scenes.Child(targets, "boy_" + i).transform.position = new Vector3(i == 0 ? -0.5f : -1f, y, markZ[i]);
			Scenes.Child(targets, "girl_" + i).transform.position = new Vector3(i == 0 ? 1.5f : 1f, y, markZ[i]);
		}
		for (int i = 0; i < 15; i++) Scenes.Child(targets, "cam_" + i).transform.position = new Vector3(0f, i < 8 ? 3f : 24f, i < 8 ? -5f : 28f);

		GameObject level = new GameObject("M2"), lights = new GameObject("Lights");
		for (int i = 0; i < 7; i++) {
			GameObject plate = Scenes.Child(level, "plate_" + i);
			plate.transform.position = new Vector3(0f, 0f, 6f * i);
			GameObject ground = Scenes.Child(plate, "platform", typeof(MeshRenderer), typeof(BoxCollider));
			ground.transform.localPosition = new Vector3(0f, -0.25f, 2.1f);
			ground.transform.localScale = new Vector3(4f, 0.5f, 4.2f);
			Scenes.Child(Scenes.Child(lights, "plate_" + i), "lamp", typeof(Light));
			Scenes.Child(targets, "char_plate_" + i).transform.position = new Vector3(0f, 3.5f * i, 6f * i + 1f);
			if (i > 0 && i < 6) {
				Scenes.Child(targets, "cam_plate_" + i).transform.position = new Vector3(0f, 3.5f * i + 3f, 6f * i - 5f);
				GameObject panel = Scenes.Child(plate, "simond");
				panel.transform.localPosition = new Vector3(0f, -2f, -0.2f);
				for (int j = 0; j < 4; j++) {
					GameObject button = Scenes.Child(panel, "simond_btn_" + j, typeof(MeshRenderer), typeof(BoxCollider));
					button.transform.localPosition = new Vector3(-0.6f + 0.4f * j, 0f, 0f);
					button.transform.localScale = new Vector3(0.3f, 0.3f, 0.2f);
					Scenes.Child(button, "text", typeof(MeshRenderer), typeof(BoxCollider));
				}
			}
			if (i < 5) {
				GameObject trigger = MissionScene.Trigger(plate, "triggerPlate_" + (i + 1));
				trigger.tag = "TriggerPlate";
				trigger.transform.localPosition = new Vector3(0f, 0.5f, 3.6f);
				trigger.transform.localScale = new Vector3(4f, 1f, 1.2f);
			}
		}
		new GameObject("pushBox", typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(M2_PushedBox)).transform.position = new Vector3(-0.5f, 0.5f, 2.5f);
		GameObject plate0 = GameObject.Find("M2/plate_0");
		MissionScene.Trigger(plate0, "triggerCubeStart_1").transform.position = new Vector3(-0.5f, 0.5f, 3.5f);
		MissionScene.Trigger(plate0, "triggerCubeEnd_1").transform.position = new Vector3(1.5f, 0.5f, 2.5f);

		GameObject triggers = GameObject.Find("Triggers");
		MissionScene.Trigger(triggers, "DeathPlatform", typeof(DeathPlatform)).transform.position = new Vector3(0f, -30f, 20f);
		MissionScene.Trigger(triggers, "DeathSound", typeof(DeathSound)).transform.position = new Vector3(0f, -5f, 20f);
		MissionScene.Trigger(triggers, "triggerFinish").transform.position = new Vector3(0f, 18f, 33f);

		// The outro: the bracer and the belt in their lights, the bolts and the box the boy shoots.
		GameObject skills = new GameObject("NewSkills");
		Scenes.Child(skills, "bracer", typeof(MeshRenderer));
		Scenes.Child(skills, "belt", typeof(MeshRenderer));
		new GameObject("light_boy", typeof(Light)).transform.position = new Vector3(-1f, 23f, 34f);
		new GameObject("light_girl", typeof(Light)).transform.position = new Vector3(1f, 23f, 34f);
		GameObject particles = GameObject.Find("ParticleEffects");
		Scenes.Child(particles, "eff_idle_boy", typeof(ParticleEmitter), typeof(ParticleRenderer));
		Scenes.Child(particles, "eff_idle_girl", typeof(ParticleEmitter), typeof(ParticleRenderer));
		GameObject bolts = new GameObject("OtherParticleEff");
		Scenes.Child(bolts, "LightingBolt_boy", typeof(LightningBolt)).GetComponent<LightningBolt>().enabled = false;
		Scenes.Child(bolts, "LightingBolt_boy_1", typeof(LightningBolt)).GetComponent<LightningBolt>().enabled = false;
		GameObject shot = new GameObject("pushBox_shot", typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(M2_PushedBox));
		shot.transform.position = new Vector3(-1f, 21.5f, 37f);

		// The outro leaves the heroes at their last marks, on the teleporters.
		MissionScene.Teleporter("TeleporterOne", GameObject.Find("boy_3").transform.position);
		MissionScene.Teleporter("TeleporterTwo", GameObject.Find("girl_3").transform.position);

		M2_Script script = new GameObject("M2_Script").AddComponent<M2_Script>();
		script.M2_StartSound = Scenes.Clip("m2_start", 30f);
		script.M2_BackSound = Scenes.Clip("m2_background", 60f);
	}
}
