// The "mission_1" scene: the heroes' marks and the cameras' points of the intro and the cut scenes,
// the grass ground, the five quiz wheels (hologram, four doors with their answer pictures, four
// teeth on the body) and the cogs without questions, the hidden bridge, the death platform under it
// with its scream trigger, the finish trigger, the two teleporter pads, and the mission's script and
// voices. Places are rough: the host raises the contacts.
using UnityEngine;

public static class Mission1Scene
{
	public static void Build()
	{
		MissionScene.Build(MissionScene.Hud);
		Heroes.Build();
		Scenes.Clips(new GameObject("M1_VoiceStorage").AddComponent<M1_VoiceStorage>(), 1f);

		GameObject targets = GameObject.Find("Targets");
		float[] markZ = { 0f, 5f, 10f, 62f };
		for (int i = 0; i < 4; i++) {
			Scenes.Child(targets, "boy_" + i).transform.position = new Vector3(-1f, 0f, markZ[i]);
			Scenes.Child(targets, "girl_" + i).transform.position = new Vector3(1f, 0f, markZ[i]);
		}
		float[] camZ = { -6f, -3f, 4f, 12f, 50f, 56f };
		for (int i = 0; i < 6; i++) Scenes.Child(targets, "cam_" + i).transform.position = new Vector3(0f, 3f, camZ[i]);

		GameObject level = new GameObject("M1");
		GameObject ground = Scenes.Child(level, "ground", typeof(BoxCollider));
		ground.layer = LayerMask.NameToLayer("Grass");
		ground.transform.position = new Vector3(0f, -0.5f, 40f);
		ground.transform.localScale = new Vector3(60f, 1f, 120f);
		GameObject cogs = Scenes.Child(level, "cogs_no_qanda");
		for (int i = 0; i < 3; i++) Scenes.Child(cogs, "cog_" + i, typeof(MeshRenderer)).transform.position = new Vector3(-6f + 6f * i, 0f, 22f);
		for (int i = 0; i < 5; i++) {
			GameObject wheel = Scenes.Child(level, "wheel_" + i);
			wheel.transform.position = new Vector3(-8f + 4f * i, 0f, 16f);
			Scenes.Child(wheel, "hologram", typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 3f, 0f);
			GameObject body = Scenes.Child(wheel, "body", typeof(MeshRenderer));
			for (int j = 0; j < 4; j++) {
				Scenes.Child(Scenes.Child(wheel, "door_" + j, typeof(MeshRenderer)), "jpg_text", typeof(MeshRenderer));
				Scenes.Child(body, "wheel_tooth_" + j, typeof(MeshRenderer), typeof(BoxCollider));
			}
		}
		GameObject bridge = Scenes.Child(level, "bridge");
		for (int i = 1; i <= 38; i++) {
			Scenes.Child(bridge, "bridge_part_" + i, typeof(MeshRenderer), typeof(BoxCollider)).transform.position = new Vector3(0f, -0.75f, 22f + i);
		}

		GameObject triggers = GameObject.Find("Triggers");
		Trigger(triggers, "deathPlatform", typeof(M1_DeathPlatform)).transform.position = new Vector3(0f, -30f, 40f);
		Trigger(triggers, "DeathSound", typeof(DeathSound)).transform.position = new Vector3(0f, -5f, 40f);
		Trigger(triggers, "finishTrigger").collider.enabled = false;
		Teleporter("TeleporterOne", new Vector3(-2f, 0f, 70f));
		Teleporter("TeleporterTwo", new Vector3(2f, 0f, 70f));

		M1_Script script = new GameObject("M1_Script").AddComponent<M1_Script>();
		script.M1_StartSound = Scenes.Clip("m1_start", 30f);
		script.M1_BackSound = Scenes.Clip("m1_background", 60f);
		script.helpM1 = Scenes.Image("help_m1");
		script.colliderWheel = Scenes.Prefab(new GameObject("colliderWheel", typeof(BoxCollider))).gameObject;
	}

	/// <summary>A teleporter: its light, its idle and teleport effects and its pad.</summary>
	public static void Teleporter(string name, Vector3 at)
	{
		GameObject teleporter = new GameObject(name);
		Scenes.Child(teleporter, "light", typeof(Light));
		Scenes.Child(teleporter, "eff_idle", typeof(ParticleEmitter), typeof(ParticleRenderer));
		Scenes.Child(teleporter, "eff_teleport", typeof(ParticleEmitter), typeof(ParticleRenderer)).particleEmitter.emit = false;
		Trigger(teleporter, "pad", typeof(Teleporter));
		teleporter.transform.position = at;
	}

	/// <summary>A trigger box with those scripts under parent.</summary>
	public static GameObject Trigger(GameObject parent, string name, params System.Type[] scripts)
	{
		GameObject trigger = Scenes.Child(parent, name, scripts);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		return trigger;
	}
}
