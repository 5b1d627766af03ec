// The heroes that the missions' scripts spawn through PlayerMethods: the boy and the girl with the
// bones PlayerMethods looks up and their animations, the boy's bracer with its laser, the girl's belt
// and her skins, and the bar that shows the belt's time left. Every mission with heroes calls Build.
// Art is a blank placeholder; of the animations only the lengths that the scripts wait on are given.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class Heroes
{
	public static void Build()
	{
		// A scene opened directly (as the editor would) has no outfits chosen in the menu: the first ones.
		PlayerStats stats = PlayerStats.getInstance();
		if (stats.boyTextures == null) {
			stats.boyTextures = MissionScene.Outfits("boy_outfit_");
			stats.girlTextures = MissionScene.Outfits("girl_outfit_");
		}

		PlayerMethods methods = new GameObject("PlayerMethods").AddComponent<PlayerMethods>();
		GameObject boy = Animated("Boy");
		Scenes.Child(boy, "boy_low_v2", typeof(MeshRenderer));
		Scenes.Child(Scenes.Child(Scenes.Child(boy, "Bip01"), "Bip01 Spine"), "Bip01_R_Forearm");
		methods.BoyPrefab = Scenes.Prefab(boy);
		GameObject girl = Animated("Girl");
		Scenes.Child(Scenes.Child(girl, "Bip01"), "Bip01 Pelvis", typeof(MeshRenderer));
		methods.GirlPrefab = Scenes.Prefab(girl);
		methods.normalSkin = new Material(Shader.Find("Diffuse"));
		methods.invisibleSkin = new Material(Shader.Find("Transparent/Diffuse"));

		// The bracer: its mesh, the laser beam and the beam's hit box, both off until it fires.
		GameObject bracer = new GameObject("bracer", typeof(Bracer));
		Scenes.Child(bracer, "bracer_", typeof(MeshRenderer));
		GameObject laser = Scenes.Child(bracer, "LaserShot", typeof(ParticleEmitter), typeof(ParticleRenderer), typeof(LaserShot));
		laser.renderer.enabled = false;
		laser.GetComponent<LaserShot>().enabled = false;
		BoxCollider beam = Scenes.Child(bracer, "bracer_collider", typeof(BoxCollider), typeof(M3_TriggerLaser)).GetComponent<BoxCollider>();
		beam.isTrigger = true;
		beam.enabled = false;
		beam.size = new Vector3(0.1f, 0.1f, 3f);
		beam.center = new Vector3(0f, 0f, 1.5f);
		beam.GetComponent<M3_TriggerLaser>().enabled = false;
		methods.bracerBoy = Scenes.Prefab(bracer);

		GameObject belt = new GameObject("belt", typeof(Belt));
		Scenes.Child(belt, "belt", typeof(MeshRenderer));
		methods.beltGirl = Scenes.Prefab(belt);

		GUIRoot indicatorRoot = Gui.Root("InvisibilityRoot");
		InvisibilityIndicator indicator = indicatorRoot.gameObject.AddComponent<InvisibilityIndicator>();
		indicator.invGrp = Gui.Add<GUIGroup>(indicatorRoot, "InvisibilityGrp", 890, 728, 134, 40);
		indicator.bar = Gui.Image(indicator.invGrp, "invisibility_bar", 10, 10, 114, 20);
	}

	/// <summary>A hero model with the lengths of the animations that play once; the others are
	/// placeholder states.</summary>
	static GameObject Animated(string name)
	{
		GameObject hero = new GameObject(name, typeof(Animation));
		string[] clips = { "Jumping", "Landing", "LookDown", "ActivateWeapon", "Shoot", "EndShoot" };
		float[] lengths = { 0.4f, 0.3f, 2f, 1f, 0.5f, 0.5f };
		for (int i = 0; i < clips.Length; i++) hero.animation.AddClip(new AnimationClip { name = clips[i], length = lengths[i] }, clips[i]);
		return hero;
	}
}
