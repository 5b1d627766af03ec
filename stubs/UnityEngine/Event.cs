// Stand-in for Unity's Event: the IMGUI event of the current OnGUI pass. mousePosition is in the
// current GUI coordinates (through GUI.matrix and the open groups).
namespace UnityEngine
{
	public class Event
	{
		public EventType type;
		public int button;
		public char character;
		internal Vector2 screenPosition;

		public static Event current { get; internal set; }

		public Vector2 mousePosition { get { return GUI.ToLocal(screenPosition); } set { screenPosition = GUI.ToScreen(value); } }

		public void Use() { type = EventType.Used; }
	}
}
