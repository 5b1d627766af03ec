// Stand-in for Unity's Collision2D: what a 2D collision touched.
namespace UnityEngine
{
	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
	}
}
