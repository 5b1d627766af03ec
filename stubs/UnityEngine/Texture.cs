// Stand-in for Unity's Texture: an image's name and size; nothing is rendered.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w = 64, h = 64;

		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}
}
