// Stand-in for Unity's GUIStyle: how an IMGUI control looks; nothing is rendered, the values are kept.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
		public bool wordWrap;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
			onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy();
			alignment = other.alignment;
			fontSize = other.fontSize;
			wordWrap = other.wordWrap;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }
	}
}
