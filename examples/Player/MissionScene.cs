// The objects every mission scene (mission_0 ... mission_5) shares: the scene start (InitScene),
// the pause menu (InGameMenuRoot with its menu, settings, load, save and help groups), a HUD, the
// sound sources and their effect clips, the fades, the particle effects, the particle and target
// groups and the main camera. Each mission's own objects come from its setup (Mission0Scene ...).
// Art and sound are blank placeholders.
using System;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class MissionScene
{
	/// <summary>The shared objects, with the HUD that hud makes (the pause menu hides it).</summary>
	public static void Build(Func<InGameMenu, GUIRoot> hud)
	{
		SceneParts.Camera();
		MsgBox msgBox = SceneParts.MessageBox();

		GameObject sounds = new GameObject("SOUNDS");
		EffectsSoundsStorage effects = sounds.AddComponent<EffectsSoundsStorage>();
		Scenes.Clips(effects, 0.5f);
		// A scream lasts through the fall.
		effects.eff_BoyAhhh = Scenes.Clip("eff_BoyAhhh", 1.5f);
		effects.eff_GirlAhhh = Scenes.Clip("eff_GirlAhhh", 1.5f);
		Source(sounds, "Background", "sBackground", Scenes.Clip("background", 60f), true);
		Source(sounds, "Voices", "sVoice", null, false);
		Source(sounds, "Effects", "sEffect", null, false);

		GameObject fades = new GameObject("Fade");
		FadeScreen fadeScreen = fades.AddComponent<FadeScreen>();
		fadeScreen.blackScreen = Scenes.Image("black");
		fadeScreen.whiteScreen = Scenes.Image("white");
		fades.AddComponent<FadeSound>();

		GameObject particles = new GameObject("ParticleEffects");
		ParticlesEffects effectPrefabs = particles.AddComponent<ParticlesEffects>();
		effectPrefabs.idleEffect = Effect("idleEffect");
		effectPrefabs.teleportBox = Effect("teleportBox");
		effectPrefabs.invisibleEffect = Effect("invisibleEffect");
		GameObject dust = new GameObject("Dust", typeof(ParticleEmitter), typeof(ParticleRenderer));
		dust.transform.parent = particles.transform;
		foreach (string group in new[] { "Targets", "Triggers" }) {
			GameObject marker = new GameObject(group + "Marker", typeof(MeshRenderer));
			marker.transform.parent = new GameObject(group).transform;
		}
		new GameObject("SceneInit").AddComponent<InitScene>();

		// The pause menu.
		GameObject menuObject = new GameObject("InGameMenuRoot");
		GUIRoot menuRoot = menuObject.AddComponent<GUIRoot>();
		menuRoot.Skin = SceneParts.Skin();
		InGameMenu menu = menuObject.AddComponent<InGameMenu>();
		SettingsManager settings = menuObject.AddComponent<SettingsManager>();
		LoadGame loadGame = menuObject.AddComponent<LoadGame>();
		SaveGame saveGame = menuObject.AddComponent<SaveGame>();
		menu.clickSound = Scenes.Clip("click");
		GUIGroup main = menu.menuGrp = Gui.Add<GUIGroup>(menuRoot, "MenuGrp", 0, 0, 300, 250);
		menu.resumeBtn = Gui.Button(main, "ResumeBtn", "Resume", 50, 0);
		menu.showSaveBtn = Gui.Button(main, "SaveBtn", "Save game", 50, 50);
		menu.showLoadBtn = Gui.Button(main, "LoadBtn", "Load game", 50, 100);
		menu.showSettings = Gui.Button(main, "SettingsBtn", "Settings", 50, 150);
		menu.exitBtn = Gui.Button(main, "ExitBtn", "Exit", 50, 200);
		menu.settingsGrp = SceneParts.Settings(menuRoot, settings);
		menu.loadGrp = Gui.Hidden(Gui.Add<GUIGroup>(menuRoot, "LoadGrp", 0, 0, 400, 440));
		loadGame.saveSlots = SceneParts.Slots(menu.loadGrp, out menu.loadBack);
		menu.saveGrp = Gui.Hidden(Gui.Add<GUIGroup>(menuRoot, "SaveGrp", 0, 0, 400, 440));
		saveGame.saveSlots = SceneParts.Slots(menu.saveGrp, out menu.saveBack);
		GUIGroup help = menu.helpGrp = Gui.Hidden(Gui.Add<GUIGroup>(menuRoot, "HelpGrp", 0, 0, 600, 200));
		help.enabled = false;
		Gui.Add<GUILabel>(help, "label", 0, 0, 600, 150);
		menu.closeHelp = Gui.Button(help, "CloseBtn", "Close", 200, 160);
		GUIRoot resolutionRoot = menu.resolutionRoot = Gui.Root("ResolutionRoot");
		menu.resolutionGrp = SceneParts.ResolutionList(resolutionRoot, settings).GetComponent<GUIGroup>();

		GUIRoot hudRoot = hud(menu);
		menu.otherRoots = new[] { hudRoot };
		msgBox.otherGUIRoots = new[] { menuRoot, resolutionRoot, hudRoot };
	}

	/// <summary>The heroes' mission HUD: score, hero buttons with the chosen outfits, menu and help buttons.</summary>
	public static GUIRoot Hud(InGameMenu menu)
	{
		GameObject hudObject = new GameObject("MissionGUIRoot");
		GUIRoot hudRoot = hudObject.AddComponent<GUIRoot>();
		MissionGUIRoot hud = hudObject.AddComponent<MissionGUIRoot>();
		hud.menuRef = menu;
		hud.scoreGroup = Gui.Add<GUIGroup>(hudRoot, "ScoreGrp", 0, 0, 200, 40);
		hud.scoreLabel = Gui.Label(hud.scoreGroup, "Score", 0, 0);
		hud.topBtnGrp = Gui.Add<GUIGroup>(hudRoot, "TopBtnGrp", 0, 0, 220, 40);
		hud.showTipBtn = Gui.Button(hud.topBtnGrp, "HelpBtn", "Help", 0, 0, 100);
		hud.showMenu = Gui.Button(hud.topBtnGrp, "MenuBtn", "Menu", 110, 0, 100);
		hud.lowerLeftBtnGtp = Gui.Add<GUIGroup>(hudRoot, "LowerLeftBtnGrp", 0, 0, 220, 80);
		hud.boyButton = Gui.Button(hud.lowerLeftBtnGtp, "BoyBtn", "Boy", 0, 0, 100, 80);
		hud.girlButton = Gui.Button(hud.lowerLeftBtnGtp, "GirlBtn", "Girl", 110, 0, 100, 80);
		hud.boyBtnTexturesNormal = Outfits("boy_button_");
		hud.boyBtnTexturesHover = Outfits("boy_button_hover_");
		hud.girlBtnTexturesNormal = Outfits("girl_button_");
		hud.girlBtnTexturesHover = Outfits("girl_button_hover_");
		hud.boySkin = hud.girlSkin = ScriptableObject.CreateInstance<GUISkin>();
		hud.boySkin.button.alignment = TextAnchor.MiddleCenter;
		return hudRoot;
	}

	/// <summary>A trigger box with those scripts under parent.</summary>
	public static GameObject Trigger(GameObject parent, string name, params Type[] scripts)
	{
		GameObject trigger = Scenes.Child(parent, name, scripts);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		return trigger;
	}

	/// <summary>The two teleporters at the end of a mission, side by side at z.</summary>
	public static void Teleporters(float z)
	{
		Teleporter("TeleporterOne", new Vector3(-2f, 0f, z));
		Teleporter("TeleporterTwo", new Vector3(2f, 0f, z));
	}

	/// <summary>A teleporter: its light, its idle and teleport effects and its pad.</summary>
	public static GameObject Teleporter(string name, Vector3 at)
	{
		GameObject teleporter = new GameObject(name);
		Scenes.Child(teleporter, "light", typeof(Light));
		Scenes.Child(teleporter, "eff_idle", typeof(ParticleEmitter), typeof(ParticleRenderer));
		Scenes.Child(teleporter, "eff_teleport", typeof(ParticleEmitter), typeof(ParticleRenderer)).particleEmitter.emit = false;
		Trigger(teleporter, "pad", typeof(Teleporter));
		teleporter.transform.position = at;
		return teleporter;
	}

	/// <summary>A particle effect prefab that ParticlesEffects copies where an effect shows.</summary>
	public static Transform Effect(string name)
	{
		return Scenes.Prefab(new GameObject(name, typeof(ParticleEmitter), typeof(ParticleRenderer)));
	}

	static void Source(GameObject parent, string name, string tag, AudioClip clip, bool play)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent.transform;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = play;
		if (play) source.Play();
	}

	public static Texture2D[] Outfits(string prefix)
	{
		Texture2D[] textures = new Texture2D[4];
		for (int i = 0; i < 4; i++) textures[i] = Scenes.Image(prefix + (i + 1));
		return textures;
	}
}
