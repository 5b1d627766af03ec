// Starts the program's scenes as the Player does, in a fresh world and a fresh home folder, and
// clicks as a user would.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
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
		InGameMenu.menuEnabled = true;
	}

	static void Forget(Type singleton)
	{
		singleton.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>Loads a scene through the Player's setups, keeping the home folder; beforeStart changes
	/// the scene's objects before their Start runs.</summary>
	public static void Load(string scene, Action beforeStart = null)
	{
		Host.Reset();
		Host.Echo = false;
		Scenes.Register();
		Host.LoadScene(scene);
		if (beforeStart != null) beforeStart();
		Host.Run(0.5f);
	}

	/// <summary>The menu in a new home: the first start asks to confirm the resolution; yes.</summary>
	public static void NewMenu()
	{
		NewHome();
		Load("menu");
		Click("Yes");
	}

	/// <summary>A comic-app scene in a new home where the intro has been played.</summary>
	public static void NewApp(string scene, Action beforeStart = null)
	{
		NewHome();
		EduUtils.Data.SettingsFactory.Settings.playedIntro = true;
		Load(scene, beforeStart);
	}

	/// <summary>A mission scene in a new home (mission 2's intro seen before), after its opening fade
	/// has cleared.</summary>
	public static void NewMission(int n)
	{
		NewHome();
		DataMissions.Instance.introM2 = true;
		Load("mission_" + n);
		Host.Run(4f);
	}

	/// <summary>Mission 1 in a new home with its intro seen before: the heroes stand at their marks and
	/// the boy has control.</summary>
	public static void NewHeroes()
	{
		NewHome();
		DataMissions.Instance.introM1 = true;
		Load("mission_1");
		Host.Run(1f);
	}

	public static GameObject Hero(string tag) { return GameObject.FindWithTag(tag); }

	/// <summary>The boy steps on the first teleporter's pad and the girl on the second's.</summary>
	public static void OnTeleporters(GameObject boy, GameObject girl)
	{
		foreach (GameObject[] onPad in new[] { new[] { boy, GameObject.Find("TeleporterOne/pad") }, new[] { girl, GameObject.Find("TeleporterTwo/pad") } }) {
			Host.Trigger(onPad[0], onPad[1]);
			Host.TriggerStay(onPad[0], onPad[1]);
		}
	}

	/// <summary>Holds a key (or mouse button) down for that long, then lets it go.</summary>
	public static void Hold(KeyCode key, float seconds)
	{
		Host.KeyDown(key);
		Host.Run(seconds);
		Host.KeyUp(key);
		Host.Frame();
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

	/// <summary>Runs post with http_proxy pointing at a listener on this machine; returns the first
	/// request it receives: the request line's method and URL, and the body.</summary>
	public static string ScorePost(Action post)
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		try {
			Task<string> received = Task.Run(() => Receive(server));
			post();
			Assert.True(received.Wait(10000), "no request reached the score server");
			return received.Result;
		}
		finally {
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			server.Stop();
		}
	}

	static string Receive(TcpListener server)
	{
		using (TcpClient client = server.AcceptTcpClient())
		using (NetworkStream stream = client.GetStream()) {
			StringBuilder text = new StringBuilder();
			byte[] buffer = new byte[4096];
			int length = -1;
			while (true) {
				int n = stream.Read(buffer, 0, buffer.Length);
				if (n <= 0) break;
				text.Append(Encoding.ASCII.GetString(buffer, 0, n));
				string s = text.ToString();
				int headerEnd = s.IndexOf("\r\n\r\n");
				if (headerEnd < 0) continue;
				if (length < 0) {
					string header = s.Substring(0, headerEnd).Split("\r\n").First(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
					length = int.Parse(header.Substring(15).Trim());
				}
				if (s.Length - headerEnd - 4 >= length) break;
			}
			byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n");
			stream.Write(ok, 0, ok.Length);
			string all = text.ToString();
			return all.Substring(0, all.IndexOf(" HTTP/1.1")) + " " + all.Substring(all.IndexOf("\r\n\r\n") + 4);
		}
	}
}
