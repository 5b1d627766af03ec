// Stand-in for Unity's Resources: the art is missing, so a load gives a blank placeholder texture
// named after the path.
namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			Texture2D placeholder = new Texture2D(64, 64);
			placeholder.name = path;
			return placeholder;
		}
	}
}
