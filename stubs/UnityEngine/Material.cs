// Stand-in for Unity's Material: a shader with its colours and textures; its values are kept.
// "_Color" is the main colour and "_MainTex" the main texture, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
			// _Color starts white whatever the shader; in Unity the shader's own property defaults
			// apply.
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, Color> c in source.colors) colors[c.Key] = c.Value;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures[t.Key] = t.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		/// <summary>
		/// GetTexture and SetTexture are private here, unlike Unity, where they are public.
		/// </summary>
		Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		internal override Object CloneObject() { return new Material(this); }
	}
}
