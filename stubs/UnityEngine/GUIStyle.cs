// Stand-in for Unity's GUIStyle: how an IMGUI control looks; nothing is rendered, the values are kept.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			alignment = other.alignment;
		}
	}
}
