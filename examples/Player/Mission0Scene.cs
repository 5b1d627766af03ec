// The "mission_0" scene: the rocket that steers on its arc round the screen centre, the meteor of the
// intro and the meteor prefab, the mission's script, steering and meteor generator (off until the
// intro ends), its voices and its HUD with the score, the life bar and the time bar.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class Mission0Scene
{
	public static void Build()
	{
		GameObject holder = new GameObject("rocketHolder", typeof(Rigidbody));
		holder.rigidbody.isKinematic = true;
		holder.rigidbody.useGravity = false;
		holder.transform.position = new Vector3(0f, 0f, 2.2213f);
		M0_RTrigger rocket = Scenes.Child(holder, "rocket", typeof(MeshRenderer), typeof(BoxCollider), typeof(M0_RTrigger)).GetComponent<M0_RTrigger>();
		Scenes.Child(holder, "Fire1", typeof(ParticleEmitter), typeof(ParticleRenderer));
		MissionScene.Build(menu => Hud(menu, rocket));

		new GameObject("meteor_", typeof(MeshRenderer)).transform.position = new Vector3(0f, 10f, 60f);
		Scenes.Clips(new GameObject("M0_VoiceStorage").AddComponent<M0_VoiceStorage>(), 1f);

		GameObject scripts = new GameObject("ScriptHolder");
		scripts.AddComponent<M0_Script>().redPixel = Scenes.Image("red_pixel");
		M0_RocketControler steering = scripts.AddComponent<M0_RocketControler>();
		steering.Rocket = holder;
		steering.m0TipImg = Scenes.Image("m0_tip");
		steering.enabled = false;
		M0_MeteorGen meteors = scripts.AddComponent<M0_MeteorGen>();
		meteors.MeteorPrefab = Scenes.Prefab(new GameObject("meteor", typeof(MeshRenderer), typeof(SphereCollider))).gameObject;
		meteors.rocket = holder;
		meteors.enabled = false;
	}

	static GUIRoot Hud(InGameMenu menu, M0_RTrigger rocket)
	{
		GameObject hudObject = new GameObject("M0Root");
		GUIRoot root = hudObject.AddComponent<GUIRoot>();
		M0Root hud = hudObject.AddComponent<M0Root>();
		hud.menuGrp = menu;
		hud.rTrigger = rocket;
		hud.scoreGroup = Gui.Add<GUIGroup>(root, "ScoreGrp", 0, 0, 200, 40);
		hud.scoreLabel = Gui.Label(hud.scoreGroup, "Score", 0, 0);
		hud.rocketLifeG = Gui.Add<GUIGroup>(root, "RocketLifeGrp", 0, 0, 60, 130);
		hud.lifeBar = Gui.Image(hud.rocketLifeG, "life", 20, 13, 20, 104);
		hud.fuelGroup = Gui.Add<GUIGroup>(root, "FuelGrp", 0, 0, 150, 40);
		hud.indicator = Gui.Image(hud.fuelGroup, "time", 128, 10, 6, 20);
		hud.topBtnGrp = Gui.Add<GUIGroup>(root, "TopBtnGrp", 0, 0, 220, 40);
		hud.showHelp = Gui.Button(hud.topBtnGrp, "HelpBtn", "Help", 0, 0, 100);
		hud.showMenu = Gui.Button(hud.topBtnGrp, "MenuBtn", "Menu", 110, 0, 100);
		return root;
	}
}
