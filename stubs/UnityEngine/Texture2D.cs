// Stand-in for Unity's Texture2D: pixels kept in memory; the art itself is missing, so loaded
// textures are blank placeholders.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			pixels = new Color[width * height];
		}

		/// <summary>A small black texture.</summary>
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); t.name = "black"; return t; } }

		public void SetPixel(int x, int y, Color color) { pixels[y * w + x] = color; }
		public void Apply() { }
	}
}
