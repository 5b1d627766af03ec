// Builds the ColdGUI trees that the scenes hold: roots, groups and widgets under their parents.
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class Gui
{
	public static GUIRoot Root(string name)
	{
		GUIRoot root = new GameObject(name).AddComponent<GUIRoot>();
		root.UsingFullScreen = true;
		return root;
	}

	public static T Add<T>(Component parent, string name, float x, float y, float width, float height) where T : AGUIComponent
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		T component = go.AddComponent<T>();
		component.TranslateX = x;
		component.TranslateY = y;
		component.Width = width;
		component.Height = height;
		return component;
	}

	public static GUIButton Button(Component parent, string name, string label, float x, float y, float width = 200, float height = 36)
	{
		GUIButton button = Add<GUIButton>(parent, name, x, y, width, height);
		button.Label = label;
		return button;
	}

	public static GUILabel Label(Component parent, string text, float x, float y, float width = 200, float height = 30)
	{
		GUILabel label = Add<GUILabel>(parent, text, x, y, width, height);
		label.Text = text;
		return label;
	}

	/// <summary>An image showing a blank placeholder named after it.</summary>
	public static GUIImage Image(Component parent, string name, float x, float y, float width, float height)
	{
		GUIImage image = Add<GUIImage>(parent, name, x, y, width, height);
		image.Source = Scenes.Image(name);
		return image;
	}

	/// <summary>A group that starts hidden, as the scene saved it.</summary>
	public static GUIGroup Hidden(GUIGroup group)
	{
		group.Visible = false;
		group.Enabled = false;
		return group;
	}
}
