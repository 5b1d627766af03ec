// The start: plays the host's part that the Unity player would. It registers every scene's setup,
// loads the scene its argument names (menu starts Eduke III), runs the frame loop and takes
// commands from standard input, one a line:
//   click <text or object> | click <x> <y> | key <KeyCode> | hold <KeyCode> [<seconds>] | release <KeyCode> |
//   type <text> | wait <seconds> | touch <a> <b> | screen | quit
// After each command it prints what the screen shows and which scene is loaded.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1f / 60f;

	public static int Main(string[] args)
	{
		// Score posts go to a server on this machine: an unset proxy points them at a closed local port.
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"))) {
			Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
		}
		// A desktop has a Documents folder: the game keeps its saves and settings there.
		Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
		Host.Reset();
		Scenes.Register();
		Host.LoadScene(args.Length > 0 ? args[0] : "menu");
		Host.Run(0.5f, FrameTime);
		Console.Write(Host.Describe());
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (!Run(line)) break;
			Console.Write(Host.Describe());
		}
		return 0;
	}

	static bool Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		float x, y;
		switch (words[0]) {
			case "click":
				string[] point = rest.Split(' ');
				if (point.Length == 2 && float.TryParse(point[0], out x) && float.TryParse(point[1], out y)) Host.Click(x, y);
				else if (!Host.ClickText(rest) && !ClickObject(GameObject.Find(rest))) Console.WriteLine("nothing drawn reads \"" + rest + "\"");
				Host.Run(0.2f, FrameTime);
				break;
			case "key":
				Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Host.Run(0.2f, FrameTime);
				break;
			case "hold":
				string[] held = rest.Split(' ');
				KeyCode heldKey = (KeyCode)Enum.Parse(typeof(KeyCode), held[0], true);
				Host.KeyDown(heldKey);
				if (held.Length < 2) break;   // held until released
				Host.Run(float.Parse(held[1], System.Globalization.CultureInfo.InvariantCulture), FrameTime);
				Host.KeyUp(heldKey);
				Host.Run(0.2f, FrameTime);
				break;
			case "release":
				Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Host.Run(0.2f, FrameTime);
				break;
			case "type":
				Host.Type(rest);
				Host.Run(0.2f, FrameTime);
				break;
			case "wait":
				Host.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture), FrameTime);
				break;
			case "touch":
				string[] names = rest.Split(' ');
				GameObject a = GameObject.Find(names[0]), b = GameObject.Find(names[1]);
				if (a == null || b == null) Console.WriteLine("no object named " + (a == null ? names[0] : names[1]));
				else Touch(a, b);
				Host.Run(0.2f, FrameTime);
				break;
			case "screen":
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
		return true;
	}

	/// <summary>Clicks the middle of an object's collider where the main camera sees it; false if
	/// there is no such object or it is behind the camera.</summary>
	public static bool ClickObject(GameObject go)
	{
		if (go == null || go.collider == null) return false;
		Vector3 p = Camera.main.WorldToScreenPoint(go.collider.bounds.center);
		if (p.z <= 0f) return false;
		Host.Click(p.x, Screen.height - p.y);
		return true;
	}

	/// <summary>a comes to touch b, as the physics engine reports it: a CharacterController running
	/// into a solid collider is a controller hit; else a trigger entered and stayed in. Objects without
	/// an enabled collider touch nothing.</summary>
	static void Touch(GameObject a, GameObject b)
	{
		if (a.GetComponent<CharacterController>() != null && b.collider != null && !b.collider.isTrigger) {
			if (!Host.ControllerHit(a, b)) Console.WriteLine("nothing touched");
			return;
		}
		if (!Host.Trigger(a, b)) Console.WriteLine("nothing touched");
		Host.TriggerStay(a, b);
	}
}
