// The "mission_3" scene: the platform prefab that M3_Script copies into its tree of forks (ground,
// picture, decor, and two roads at 45 degrees, each with its sign, pressure plate, rotor, bridge plates
// and the spawn point where the next platform goes), the light prefab, the end platform with the two
// teleporters, the death platform with its scream trigger, the heroes' marks, the cameras' points, and
// the mission's script and voices. Places are rough: the host raises the contacts.
using UnityEngine;

public static class Mission3Scene
{
	public static void Build()
	{
		MissionScene.Build(MissionScene.Hud);
		Heroes.Build();
		Scenes.Clips(new GameObject("M3_VoiceStorage").AddComponent<M3_VoiceStorage>(), 1f);

		GameObject targets = GameObject.Find("Targets");
		Scenes.Child(targets, "boy_0").transform.position = new Vector3(-1f, 0f, -1f);
		Scenes.Child(targets, "girl_0").transform.position = new Vector3(1f, 0f, -1f);
		Scenes.Child(targets, "cam_start").transform.position = new Vector3(0f, 10f, -15f);
		for (int i = 0; i < 4; i++) Scenes.Child(targets, "cam_" + i).transform.position = new Vector3(-2f + i, 2f, -5f);

		GameObject triggers = GameObject.Find("Triggers");
		MissionScene.Trigger(triggers, "DeathPlatform", typeof(DeathPlatform)).transform.position = new Vector3(0f, -30f, 20f);
		MissionScene.Trigger(triggers, "DeathSound", typeof(DeathSound)).transform.position = new Vector3(0f, -5f, 20f);

		GameObject end = new GameObject("M3_end_platfrom");
		MissionScene.Teleporter("TeleporterOne", new Vector3(-1f, 0f, 1f)).transform.parent = end.transform;
		MissionScene.Teleporter("TeleporterTwo", new Vector3(1f, 0f, 1f)).transform.parent = end.transform;

		M3_Script script = new GameObject("M3_Script").AddComponent<M3_Script>();
		script.M3_StartSound = Scenes.Clip("m3_start", 30f);
		script.M3_BackSound = Scenes.Clip("m3_background", 60f);
		script.platform = Platform();
		script.platformLight = Scenes.Prefab(new GameObject("platform_light", typeof(Light))).gameObject;
	}

	/// <summary>A platform: 4 by 4, its roads leaving its far corners; the next platform sits 10 along a road.</summary>
	static GameObject Platform()
	{
		GameObject platform = new GameObject("platform");
		GameObject ground = Scenes.Child(platform, "ground", typeof(MeshRenderer), typeof(BoxCollider));
		ground.transform.localPosition = new Vector3(0f, -0.25f, 0f);
		ground.transform.localScale = new Vector3(4f, 0.5f, 4f);
		Scenes.Child(platform, "picture", typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 2f, 2f);
		Scenes.Child(Scenes.Child(platform, "decor"), "pPlane1", typeof(MeshRenderer));
		foreach (string side in new[] { "right", "left" }) {
			GameObject road = Scenes.Child(platform, side + "_road");
			road.transform.localPosition = new Vector3(side == "right" ? 1.5f : -1.5f, 0f, 2f);
			road.transform.localEulerAngles = new Vector3(0f, side == "right" ? 45f : -45f, 0f);
			Scenes.Child(road, "Text_field", typeof(MeshRenderer)).transform.localPosition = new Vector3(0f, 2f, 0.5f);
			GameObject plate = Scenes.Child(Scenes.Child(road, "presure_plate"), "trigger_presure_plate", typeof(MeshRenderer), typeof(MeshCollider));
			plate.transform.parent.localPosition = new Vector3(0f, 0f, 1f);
			Scenes.Child(road, "rotor", typeof(MeshRenderer), typeof(MeshCollider)).transform.localPosition = new Vector3(0f, 1f, 2.5f);
			GameObject bridge = Scenes.Child(road, "bridge_plates");
			for (int i = 0; i < 6; i++) {
				GameObject part = Scenes.Child(bridge, "plate_" + i, typeof(MeshRenderer), typeof(BoxCollider));
				part.transform.localPosition = new Vector3(0f, -0.15f, 3.5f + i);
				part.transform.localScale = new Vector3(1.5f, 0.3f, 1f);
			}
			Scenes.Child(road, "spawn").transform.localPosition = new Vector3(0f, 0f, 10f);
		}
		return Scenes.Prefab(platform).gameObject;
	}
}
