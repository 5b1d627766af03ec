// Stand-in for Unity's Sprite: a part of a texture drawn as a flat picture; its size in world units
// is its size in pixels over pixelsPerUnit, around its pivot.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Bounds box;

		Sprite() { }

		/// <summary>The sprite's box in its object's space.</summary>
		public Bounds bounds { get { return box; } }

		/// <summary>A sprite of the rect's pixels of texture; pivot is a fraction of the rect (0.5, 0.5 = centre).</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.name = texture != null ? texture.name : "";
			Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
			sprite.box = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size);
			return sprite;
		}
	}
}
