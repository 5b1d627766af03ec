// Stand-in for Unity's Event: the IMGUI event of the current OnGUI pass. mousePosition is in the
// current GUI coordinates (through GUI.matrix and the open groups).
namespace UnityEngine
{
	public class Event
	{
		public EventType type;
		public int button;
		public char character;
		public KeyCode keyCode;
		internal Vector2 screenPosition;

		public static Event current { get; internal set; }

		public Vector2 mousePosition { get { return GUI.ToLocal(screenPosition); } set { screenPosition = GUI.ToScreen(value); } }

		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove; } }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

		public void Use() { type = EventType.Used; }
	}
}
