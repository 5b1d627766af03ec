// The ColdGUI library's example: a GUIRoot with a group holding a label, a text field, a check box,
// a slider and a button, drawn by the engine stand-in's OnGUI pass. It clicks the button and types
// into the field as a user would, and prints what the screen shows and which events fired.
using System;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;

public static class Program
{
	static T Add<T>(Transform parent, string name, float x, float y, float width, float height) where T : AGUIComponent
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		T component = go.AddComponent<T>();
		component.TranslateX = x;
		component.TranslateY = y;
		component.Width = width;
		component.Height = height;
		return component;
	}

	public static void Main()
	{
		Host.Reset();
		GameObject rootObject = new GameObject("Root");
		GUIRoot root = rootObject.AddComponent<GUIRoot>();
		root.UsingFullScreen = true;

		GUIGroup group = Add<GUIGroup>(rootObject.transform, "Form", 100, 100, 400, 300);
		GUILabel label = Add<GUILabel>(group.transform, "Title", 10, 10, 200, 30);
		label.Text = "ColdGUI example";
		GUITextField field = Add<GUITextField>(group.transform, "Name", 10, 50, 200, 30);
		GUICheckBox check = Add<GUICheckBox>(group.transform, "Agree", 10, 90, 200, 30);
		check.Label = "I agree";
		GUISlider slider = Add<GUISlider>(group.transform, "Volume", 10, 130, 200, 30);
		slider.MaxValue = 1f;
		GUIButton button = Add<GUIButton>(group.transform, "Ok", 10, 170, 100, 30);
		button.Label = "OK";

		button.ButtonDelegate += sender => Console.WriteLine("event: ButtonDelegate from " + (sender as GUIButton).Label);
		field.InputDelegate += (sender, text) => Console.WriteLine("event: InputDelegate \"" + text + "\"");
		check.ToggleDelegate += (sender, on) => Console.WriteLine("event: ToggleDelegate " + on);
		slider.SliderDelegate += (sender, value) => Console.WriteLine("event: SliderDelegate " + value.ToString("0.##"));

		Host.Frame();
		Console.Write(Host.Describe());

		Console.WriteLine("> click OK");
		Host.ClickText("OK");
		Host.Frame();
		Console.WriteLine("> click the text field and type \"Ada\"");
		Host.ClickText("");
		Host.Frame();
		Host.Type("Ada");
		Host.Frame();
		Console.WriteLine("> click the check box");
		Host.ClickText("[ ] I agree");
		Host.Frame();
		Console.WriteLine("> click three quarters along the slider");
		Rect s = new Rect(0, 0, 0, 0);
		foreach (Host.Drawn d in Host.Screen) if (d.Kind == "Slider") s = d.Rect;
		Host.Click(s.x + s.width * 0.75f, s.center.y);
		Host.Frame();
		Console.Write(Host.Describe());
	}
}
