// Stand-in for Unity's immediate-mode GUI. Each frame the host's mouse and key events, then a
// repaint, are passed through every OnGUI. Controls hit-test the event's screen point through
// GUI.matrix, groups and scroll views; the repaint pass records what was drawn for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		struct Clip
		{
			public Vector2 offset;
			public Rect rect;
		}

		static GUISkin defaultSkin, currentSkin;
		static readonly Stack<Clip> clips = new Stack<Clip>();
		static readonly Dictionary<string, string> namedControls = new Dictionary<string, string>();
		static readonly List<Event> queued = new List<Event>();
		static Behaviour drawing;
		static int controlOrdinal;
		static string nextControlName, pendingFocusName, focusedKey;
		static Vector2 pressedAt;
		static bool pressed;

		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static GUISkin skin
		{
			get {
				if (defaultSkin == null) defaultSkin = ScriptableObject.CreateInstance<GUISkin>();
				return currentSkin ?? defaultSkin;
			}
			set { currentSkin = value; }
		}

		// ------------------------------------------------------------ pass and coordinates

		internal static void Queue(Event e) { queued.Add(e); }

		internal static void Reset()
		{
			defaultSkin = currentSkin = null;
			queued.Clear();
			namedControls.Clear();
			focusedKey = pendingFocusName = null;
			pressed = false;
		}

		/// <summary>Runs the queued events, then a repaint, through the OnGUI of the given behaviours.
		/// Input reaches the top one (lowest GUI.depth) first; the repaint draws the bottom first.</summary>
		internal static void Pass(List<Behaviour> behaviours)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			List<Event> events = new List<Event>(queued);
			queued.Clear();
			events.Add(new Event { type = EventType.Repaint, screenPosition = mouse });
			foreach (Event e in events) {
				bool repaint = e.type == EventType.Repaint;
				if (repaint) {
					Host.drawn.Clear();
					Host.drawn.AddRange(SpriteRenderer.Seen());
					Host.drawn.AddRange(MeshRenderer.Seen());
				}
				namedControls.Clear();
				IEnumerable<Behaviour> order = repaint ? behaviours.OrderByDescending(b => b.guiDepth) : behaviours.OrderBy(b => b.guiDepth);
				foreach (Behaviour b in order.ToList()) {
					if (!b.isActiveAndEnabled) continue;
					Event.current = e;
					currentSkin = null;
					matrix = Matrix4x4.identity;
					color = Color.white;
					enabled = true;
					depth = b.guiDepth;
					clips.Clear();
					clips.Push(new Clip { offset = Vector2.zero, rect = new Rect(-100000, -100000, 200000, 200000) });
					drawing = b;
					controlOrdinal = 0;
					World.Message(b, "OnGUI");
					b.guiDepth = depth;
				}
				if (e.type == EventType.MouseUp) pressed = false;
			}
			Event.current = null;
			drawing = null;
		}

		internal static Vector2 ToLocal(Vector2 screen)
		{
			Vector2 p = matrix.inverse.MultiplyPoint(screen);
			return p - Top.offset;
		}

		internal static Vector2 ToScreen(Vector2 local) { return matrix.MultiplyPoint(Unclip(local)); }
		internal static Vector2 Unclip(Vector2 local) { return local + Top.offset; }

		static Clip Top { get { return clips.Count > 0 ? clips.Peek() : new Clip(); } }

		static Rect ScreenRect(Rect r)
		{
			Vector2 a = ToScreen(new Vector2(r.x, r.y)), b = ToScreen(new Vector2(r.xMax, r.yMax));
			return Rect.MinMaxRect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
		}

		/// <summary>Whether the event's point is inside the local rect and the open groups' clips.</summary>
		static bool Hit(Rect r, Vector2 screenPoint)
		{
			Vector2 local = ToLocal(screenPoint);
			return r.Contains(local) && Top.rect.Contains(local + Top.offset);
		}

		static string NextKey()
		{
			string key = drawing.GetInstanceID() + ":" + (controlOrdinal++);
			if (nextControlName != null) {
				namedControls[nextControlName] = key;
				if (pendingFocusName == nextControlName) {
					focusedKey = key;
					pendingFocusName = null;
				}
				nextControlName = null;
			}
			return key;
		}

		static void Record(string kind, string text, Rect r)
		{
			if (Event.current != null && Event.current.type == EventType.Repaint) {
				Host.drawn.Add(new Host.Drawn(kind, text, ScreenRect(r), enabled, color.a));
			}
		}

		/// <summary>A press and release inside the rect: true on the release.</summary>
		static bool Clicked(Rect position)
		{
			Event e = Event.current;
			if (!enabled || e == null) return false;
			if (e.type == EventType.MouseDown && Hit(position, e.screenPosition)) {
				pressed = true;
				pressedAt = e.screenPosition;
				e.Use();
			}
			else if (e.type == EventType.MouseUp && pressed && Hit(position, e.screenPosition) && Hit(position, pressedAt)) {
				e.Use();
				return true;
			}
			return false;
		}

		// ------------------------------------------------------------ controls

		public static void Label(Rect position, string text) { Record("Label", text, position); }
		/// <summary>
		/// The style is ignored here, as in every control of this stub; Unity draws the text with
		/// it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position); }

		public static void DrawTexture(Rect position, Texture image) { Record("Image", image == null ? "" : image.name, position); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", text, position);
			NextKey();
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("Toggle", (value ? "[x] " : "[ ] ") + text, position);
			NextKey();
			return Clicked(position) ? !value : value;
		}

		/// <summary>A press or drag on the slider moves the value to the pointer.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Record("Slider", value.ToString("0.##"), position);
			NextKey();
			Event e = Event.current;
			// A drag is followed only while the pointer is over the rect, and the value jumps
			// straight to the pointer; Unity keeps a slider that was grabbed on press tracking the
			// drag anywhere on screen.
			if (enabled && e != null && (e.type == EventType.MouseDown || e.type == EventType.MouseDrag) && Hit(position, e.screenPosition)) {
				float t = Mathf.Clamp01((ToLocal(e.screenPosition).x - position.x) / position.width);
				value = leftValue + (rightValue - leftValue) * t;
				e.Use();
			}
			return value;
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Edit(position, text, maxLength, text, "TextField"); }

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			return Edit(position, password, maxLength, new string(maskChar, password.Length), "PasswordField");
		}

		/// <summary>A click focuses the field; typed characters reach the focused field.</summary>
		static string Edit(Rect position, string text, int maxLength, string shown, string kind)
		{
			string key = NextKey();
			Record(kind, shown, position);
			Event e = Event.current;
			if (!enabled || e == null) return text;
			if (e.type == EventType.MouseDown && Hit(position, e.screenPosition)) {
				focusedKey = key;
				e.Use();
			}
			else if (e.type == EventType.KeyDown && focusedKey == key) {
				// Characters are only added at the end and backspace removes the last one, with no
				// caret or selection, unlike a Unity text field, which edits at its cursor.
				if (e.character == '\b') {
					if (text.Length > 0) text = text.Substring(0, text.Length - 1);
				}
				else if (e.character != '\0' && (maxLength < 0 || text.Length < maxLength)) {
					text += e.character;
				}
				e.Use();
			}
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			// The window function runs at once, inside a group at the rect, and the rect comes
			// back unchanged; Unity runs window functions after OnGUI and can return a moved rect.
			Record("Window", text, clientRect);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static void BeginGroup(Rect position)
		{
			Clip top = Top;
			Rect clip = new Rect(position.x + top.offset.x, position.y + top.offset.y, position.width, position.height);
			clips.Push(new Clip { offset = top.offset + new Vector2(position.x, position.y), rect = Intersect(top.rect, clip) });
		}
		public static void EndGroup() { if (clips.Count > 1) clips.Pop(); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Record("ScrollView", "", position);
			Clip top = Top;
			Rect clip = new Rect(position.x + top.offset.x, position.y + top.offset.y, position.width, position.height);
			clips.Push(new Clip { offset = top.offset + new Vector2(position.x - viewRect.x, position.y - viewRect.y) - scrollPosition, rect = Intersect(top.rect, clip) });
			// The scroll position comes back unchanged and no scrollbars are drawn; Unity returns
			// a new position when the user scrolls.
			return scrollPosition;
		}
		public static void EndScrollView() { EndGroup(); }

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Mathf.Max(a.xMin, b.xMin), y = Mathf.Max(a.yMin, b.yMin);
			return Rect.MinMaxRect(x, y, Mathf.Max(x, Mathf.Min(a.xMax, b.xMax)), Mathf.Max(y, Mathf.Min(a.yMax, b.yMax)));
		}

		public static void SetNextControlName(string name) { nextControlName = name; }
		/// <summary>Focuses the named control if it was drawn in this pass, else when it is next drawn.</summary>
		public static void FocusControl(string name)
		{
			string key;
			if (namedControls.TryGetValue(name, out key)) {
				focusedKey = key;
			}
			else pendingFocusName = name;
		}
	}
}
