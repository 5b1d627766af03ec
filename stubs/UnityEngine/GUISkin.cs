// Stand-in for Unity's GUISkin: the set of styles IMGUI controls draw with.
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = Named("box"), label = Named("label"), button = Named("button"), toggle = Named("toggle");
		public GUIStyle textField = Named("textfield"), horizontalSlider = Named("horizontalslider"), horizontalSliderThumb = Named("horizontalsliderthumb");
		public GUIStyle window = Named("window"), scrollView = Named("scrollview");
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUIStyle Named(string name) { return new GUIStyle { name = name }; }

		/// <summary>A custom style by name, else a built-in one, else null.</summary>
		public GUIStyle FindStyle(string styleName)
		{
			// Custom styles match only with the exact case here, unlike Unity, which looks up
			// every style name ignoring case.
			foreach (GUIStyle s in customStyles) if (s != null && s.name == styleName) return s;
			foreach (GUIStyle s in new[] { box, label, button, toggle, textField, horizontalSlider, horizontalSliderThumb, window, scrollView }) {
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			}
			return null;
		}

		internal override Object CloneObject()
		{
			GUISkin copy = (GUISkin)base.CloneObject();
			copy.box = new GUIStyle(box); copy.label = new GUIStyle(label); copy.button = new GUIStyle(button); copy.toggle = new GUIStyle(toggle);
			copy.textField = new GUIStyle(textField); copy.horizontalSlider = new GUIStyle(horizontalSlider);
			copy.horizontalSliderThumb = new GUIStyle(horizontalSliderThumb); copy.window = new GUIStyle(window); copy.scrollView = new GUIStyle(scrollView);
			copy.customStyles = System.Array.ConvertAll(customStyles, s => s == null ? null : new GUIStyle(s));
			return copy;
		}
	}
}
