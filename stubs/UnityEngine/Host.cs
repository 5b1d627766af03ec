// Not Unity API: the host's part that the Unity player plays. It resets the world, registers and
// loads scenes, runs frames, feeds input (keys, clicks, typed text), raises triggers and collisions
// as a physics engine would, and describes what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public struct Drawn
		{
			public readonly string Kind, Text;
			public readonly Rect Rect;
			public readonly bool Enabled;
			public readonly float Alpha;

			public Drawn(string kind, string text, Rect rect, bool enabled, float alpha) { Kind = kind; Text = text ?? ""; Rect = rect; Enabled = enabled; Alpha = alpha; }
			public override string ToString()
			{
				return "[" + Kind + "] " + Text + " at (" + Rect.x + ", " + Rect.y + ", " + Rect.width + ", " + Rect.height + ")" + (Alpha < 1 ? " alpha " + Alpha.ToString("0.00") : "");
			}
		}

		internal static readonly List<Drawn> drawn = new List<Drawn>();
		public static readonly List<string> Printed = new List<string>();
		public static bool Echo = true;
		public static bool QuitRequested { get; private set; }

		/// <summary>What the last OnGUI repaint drew, bottom first.</summary>
		public static IReadOnlyList<Drawn> Screen { get { return drawn; } }
		public static IReadOnlyList<string> Log { get { return Debug.lines; } }

		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			UnityEngine.Screen.Reset();
			GUI.Reset();
			drawn.Clear();
			Printed.Clear();
			Debug.lines.Clear();
			QuitRequested = false;
		}

		public static void RegisterScene(string name, Action setup) { World.Scenes.Add(new KeyValuePair<string, Action>(name, setup)); }
		public static void LoadScene(string name) { World.LoadScene(name); }
		public static string Scene { get { return World.loadedLevelName; } }
		/// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
		public static void Prefab(GameObject go) { World.Detach(go); }

		public static void Frame(float deltaTime = 1f / 30f) { World.Frame(deltaTime); }
		/// <summary>Runs frames until that much real time has passed (or the program quit).</summary>
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 0.0001f && !QuitRequested; t += deltaTime) Frame(deltaTime);
		}

		public static void KeyDown(KeyCode key) { Input.held.Add(key); Input.pressed.Add(key); }
		public static void KeyUp(KeyCode key) { Input.releaseAfterFrame.Add(key); }
		/// <summary>Presses a key for the next frame.</summary>
		public static void Press(KeyCode key) { KeyDown(key); KeyUp(key); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		/// <summary>Moves the pointer to a screen point in GUI coordinates (origin top left).</summary>
		public static void MoveMouse(float x, float y) { Input.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0f); }

		/// <summary>Presses and releases the left mouse button at a GUI point during the next frame.</summary>
		public static void Click(float x, float y)
		{
			MoveMouse(x, y);
			Press(KeyCode.Mouse0);
			Vector2 p = new Vector2(x, y);
			GUI.Queue(new Event { type = EventType.MouseDown, screenPosition = p });
			GUI.Queue(new Event { type = EventType.MouseUp, screenPosition = p });
		}

		/// <summary>Clicks the centre of the last drawn control showing that text; false if none is drawn.</summary>
		public static bool ClickText(string text)
		{
			List<Drawn> hits = drawn.Where(d => d.Text == text && d.Kind != "Label").ToList();
			if (hits.Count == 0) hits = drawn.Where(d => d.Text == text).ToList();
			if (hits.Count == 0) return false;
			Drawn target = hits[hits.Count - 1];
			Click(target.Rect.center.x, target.Rect.center.y);
			return true;
		}

		/// <summary>Types text during the next frame: Input.inputString and key events for the
		/// focused text field ('\b' deletes).</summary>
		public static void Type(string text)
		{
			Input.typed += text;
			foreach (char c in text) GUI.Queue(new Event { type = EventType.KeyDown, character = c });
		}

		public static void Quit()
		{
			QuitRequested = true;
			Print("Application.Quit");
		}

		public static void Print(string line)
		{
			Printed.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Scene: " + Scene);
			foreach (Drawn d in drawn) if (d.Kind != "ScrollView") sb.AppendLine("  " + d);
			List<AudioSource> sounds = AudioSource.Playing();
			if (sounds.Count > 0) sb.AppendLine("Sounds: " + string.Join(", ", sounds.Select(s => s.name + " (" + s.clip.name + ")")));
			return sb.ToString();
		}

		// ---------------------------------------------------------------- physics events

		/// <summary>a and b start touching and one is a trigger: OnTriggerEnter(b's collider) on a's
		/// scripts and OnTriggerEnter(a's collider) on b's; false, with nothing sent, unless both touch.</summary>
		public static bool Trigger(GameObject a, GameObject b) { return SendBoth(a, b, "OnTriggerEnter"); }
		/// <summary>a and b still touch (Unity sends this every physics step): OnTriggerStay both ways.</summary>
		public static void TriggerStay(GameObject a, GameObject b) { SendBoth(a, b, "OnTriggerStay"); }
		/// <summary>a and b stop touching: OnTriggerExit both ways.</summary>
		public static void TriggerExit(GameObject a, GameObject b) { SendBoth(a, b, "OnTriggerExit"); }

		/// <summary>a and b collide: OnCollisionEnter(Collision) on each, describing the other (for 2D
		/// colliders OnCollisionEnter2D(Collision2D)).</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			if (!Touches(a) || !Touches(b)) return;
			if (a.GetComponent<Collider2D>() != null) {
				SendPhysics(a, "OnCollisionEnter2D", new Collision2D { collider = b.GetComponent<Collider2D>() });
				SendPhysics(b, "OnCollisionEnter2D", new Collision2D { collider = a.GetComponent<Collider2D>() });
				return;
			}
			SendPhysics(a, "OnCollisionEnter", CollisionOf(a, b));
			SendPhysics(b, "OnCollisionEnter", CollisionOf(b, a));
		}

		/// <summary>The CharacterController on controllerObject touched hit while moving:
		/// OnControllerColliderHit on controllerObject's scripts.</summary>
		public static bool ControllerHit(GameObject controllerObject, GameObject hit)
		{
			if (!Touches(controllerObject) || !Touches(hit)) return false;
			CharacterController controller = controllerObject.GetComponent<CharacterController>();
			Vector3 moved = controller != null ? controller.lastMotion : Vector3.zero;
			SendPhysics(controllerObject, "OnControllerColliderHit", new ControllerColliderHit {
				controllerRef = controller,
				colliderRef = hit.GetComponent<Collider>(),
				hitObject = hit,
				direction = moved.normalized,
			});
			return true;
		}

		static Collision CollisionOf(GameObject self, GameObject other)
		{
			return new Collision { colliderRef = other.GetComponent<Collider>(), other = other };
		}

		/// <summary>Objects with 2D colliders get the 2D message (OnTriggerEnter2D ...) with the 2D collider.</summary>
		static bool SendBoth(GameObject a, GameObject b, string message)
		{
			if (!Touches(a) || !Touches(b)) return false;
			bool flat = a.GetComponent<Collider2D>() != null;
			SendPhysics(a, flat ? message + "2D" : message, flat ? (object)b.GetComponent<Collider2D>() : b.GetComponent<Collider>());
			SendPhysics(b, flat ? message + "2D" : message, flat ? (object)a.GetComponent<Collider2D>() : a.GetComponent<Collider>());
			return true;
		}

		/// <summary>Takes part in contacts: an enabled collider on an active object.</summary>
		static bool Touches(GameObject go)
		{
			return go != null && (go.GetComponents<Collider>().Any(c => c.Live) || go.GetComponents<Collider2D>().Any(c => c.Live));
		}

		/// <summary>Sends an engine message to every script on an active object (disabled scripts too,
		/// as Unity does for physics messages).</summary>
		static void SendPhysics(GameObject go, string message, object arg)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) World.Message(c, message, arg);
		}
	}
}
