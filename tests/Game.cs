// Starts the program's scenes as the Player does, in a fresh world and a fresh home folder, and
// clicks as a user would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

static class Game
{
	public static string Saves { get { return Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Documents", "EDU Discovering the Time Machine"); } }

	/// <summary>A new home folder, and the game's singletons forgotten, as in a new process.</summary>
	public static void NewHome()
	{
		string home = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Environment.SetEnvironmentVariable("HOME", home);
		Forget(typeof(SaveManager));
		Forget(typeof(PlayerStats));
		Forget(typeof(DataMissions));
	}

	static void Forget(Type singleton)
	{
		singleton.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>Loads a scene through the Player's setups, keeping the home folder.</summary>
	public static void Load(string scene)
	{
		Host.Reset();
		Host.Echo = false;
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Run(0.5f);
	}

	/// <summary>The menu in a new home: the first start asks to confirm the resolution; yes.</summary>
	public static void NewMenu()
	{
		NewHome();
		Load("menu");
		Click("Yes");
	}

	public static void Click(string text)
	{
		Assert.True(Host.ClickText(text), "nothing drawn reads " + text);
		Host.Run(0.2f);
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
	}

	public static void ClickAt(Rect r, float along = 0.5f)
	{
		Host.Click(r.x + r.width * along, r.center.y);
		Host.Run(0.2f);
	}

	public static Rect Drawn(string text) { return Host.Screen.Last(d => d.Text == text).Rect; }

	public static bool Shows(string text) { return Host.Screen.Any(d => d.Text == text); }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
