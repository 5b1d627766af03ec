// Stand-in for Unity's CapsuleCollider: an upright capsule (height along y) around its center, in the
// transform's space; raycasts and mouse events test the box around it.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;

		internal override Bounds LocalBounds()
		{
			return new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));
		}
	}
}
