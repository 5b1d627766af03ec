// The parts the menu and the mission scenes share: the message box, the settings window with its
// resolution list, and a list of the ten save slots.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class SceneParts
{
	public static GameObject Camera()
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		return camera;
	}

	/// <summary>The message box; its Start must run before a script asks it anything.</summary>
	public static MsgBox MessageBox()
	{
		GUIRoot root = Gui.Root("MsgBoxRoot");
		GUIGroup group = Gui.Add<GUIGroup>(root, "MsgBox", 0, 0, 500, 200);
		MsgBox box = group.gameObject.AddComponent<MsgBox>();
		box.label = Gui.Label(group, "", 20, 20, 460, 80);
		box.yesBtn = Gui.Button(group, "Yes", "Yes", 40, 140, 180);
		box.noBtn = Gui.Button(group, "No", "No", 280, 140, 180);
		box.okBtn = Gui.Button(group, "Ok", "OK", 160, 140, 180);
		return box;
	}

	/// <summary>The settings window: three volume sliders, the quality boxes, OK and Back.</summary>
	public static GUIGroup Settings(GUIRoot root, SettingsManager settings)
	{
		GUIGroup group = Gui.Hidden(Gui.Add<GUIGroup>(root, "SettingsGrp", 0, 0, 700, 450));
		Gui.Label(group, "Resolution", 37, 110);
		Gui.Label(group, "Background volume", 300, 110);
		settings.volumeBarBG = Slider(group, "BackgroundSlider", 300, 140);
		Gui.Label(group, "Effects volume", 300, 170);
		settings.volumeBarFX = Slider(group, "EffectsSlider", 300, 200);
		Gui.Label(group, "Voices volume", 300, 230);
		settings.volumeBarV = Slider(group, "VoicesSlider", 300, 260);
		settings.qBoxes = new GUICheckBox[3];
		string[] qualities = { "High", "Medium", "Low" };
		for (int i = 0; i < 3; i++) {
			GUICheckBox box = settings.qBoxes[i] = Gui.Add<GUICheckBox>(group, "Quality" + qualities[i], 300 + 120 * i, 310, 110, 30);
			box.Label = qualities[i];
		}
		settings.okBtn = Gui.Button(group, "OkBtn", "OK", 300, 390, 150);
		settings.backBtn = Gui.Button(group, "BackBtn", "Back", 480, 390, 150);
		return group;
	}

	static GUISlider Slider(GUIGroup parent, string name, float x, float y)
	{
		GUISlider slider = Gui.Add<GUISlider>(parent, name, x, y, 300, 24);
		slider.MaxValue = 100;
		return slider;
	}

	/// <summary>The resolution list: Resolutions fills it with copies of the button prefab.</summary>
	public static Resolutions ResolutionList(GUIRoot root, SettingsManager settings)
	{
		GUIGroup group = Gui.Add<GUIGroup>(root, "ResolutionGrp", 0, 0, 220, 300);
		Resolutions resolutions = group.gameObject.AddComponent<Resolutions>();
		resolutions.sManager = settings;
		settings.rezManager = resolutions;
		GameObject prefab = new GameObject("ResolutionButton");
		GUIButton button = prefab.AddComponent<GUIButton>();
		button.Width = 200;
		button.Height = 28;
		Host.Prefab(prefab);
		resolutions.rezBtnPrefab = prefab;
		return resolutions;
	}

	/// <summary>Ten slot buttons named saveSlot1 ... saveSlot10, and a Back button.</summary>
	public static GUIButton[] Slots(GUIGroup group, out GUIButton back)
	{
		GUIButton[] slots = new GUIButton[10];
		for (int i = 0; i < 10; i++) slots[i] = Gui.Button(group, "saveSlot" + (i + 1), "Empty", 0, 38 * i, 400);
		back = Gui.Button(group, "BackBtn", "Back", 100, 400);
		return slots;
	}

	/// <summary>A skin whose first custom style is the look of an empty save slot ("Element 0").</summary>
	public static GUISkin Skin()
	{
		GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		skin.customStyles = new[] { new GUIStyle { name = "EmptySlot" } };
		return skin;
	}
}
