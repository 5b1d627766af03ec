// Stand-in for Unity's CharacterController: a capsule that Move moves. There is no physics world, so
// a solid collider in the way, too high to step onto, stops the move across and is reported as a
// controller hit in the move's direction; downward motion is stopped by the top of the highest
// enabled, non-trigger collider under the capsule (stepping up at most 0.3), or, with none under it,
// at the height its feet had on the first Move (where the character was placed). Stopped downward
// motion makes it grounded; stopped on a collider, it raises OnControllerColliderHit for that
// collider, as Unity does during Move.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		const float StepOffset = 0.3f;

		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;

		bool grounded;
		internal Vector3 lastMotion;
		float? placedFeet;
		int placedFor;

		public bool isGrounded { get { return grounded; } }

		internal override Bounds LocalBounds()
		{
			return new Bounds(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));
		}

		/// <summary>Moves the transform by motion, stopping at what is in the way and on the ground.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			float feet = bounds.min.y;
			if (placedFor != GetInstanceID()) { placedFeet = null; placedFor = GetInstanceID(); }   // a copy made by Instantiate starts afresh
			if (!placedFeet.HasValue) placedFeet = feet;

			CollisionFlags flags = CollisionFlags.None;
			Vector3 applied = motion;
			Collider under = null;
			if (motion.y <= 0f) {
				float ground = GroundUnder(feet, out under);
				float target = feet + motion.y;
				if (target <= ground) {
					applied.y = ground - feet;
					flags |= CollisionFlags.Below;
				}
			}
			lastMotion = motion;
			transform.position = start + new Vector3(applied.x, 0f, applied.z);
			Collider inWay = InTheWay(feet);
			if (inWay != null) {
				transform.position = start;
				Host.ControllerHit(gameObject, inWay.gameObject);
			}
			transform.position += new Vector3(0f, applied.y, 0f);
			grounded = (flags & CollisionFlags.Below) != 0;
			if (grounded && under != null) Host.ControllerHit(gameObject, under.gameObject);
			return flags;
		}

		/// <summary>A solid collider the capsule runs into, one too high to step onto.</summary>
		Collider InTheWay(float feet)
		{
			Bounds me = bounds;
			foreach (Collider c in Physics.AllColliders()) {
				if (c.isTrigger || c.transform.IsChildOf(transform)) continue;
				Bounds b = c.bounds;
				if (b.max.y > feet + StepOffset && b.min.y < me.max.y && b.Intersects(me)) return c;
			}
			return null;
		}

		/// <summary>The height of the ground under the capsule's feet, and the collider it is the top of (none
		/// where it was placed).</summary>
		float GroundUnder(float feet, out Collider under)
		{
			Bounds me = bounds;
			float best = float.NegativeInfinity;
			bool found = false;
			under = null;
			foreach (Collider c in Physics.AllColliders()) {
				if (c.isTrigger || c.transform.IsChildOf(transform)) continue;
				Bounds b = c.bounds;
				if (b.max.x <= me.min.x || b.min.x >= me.max.x || b.max.z <= me.min.z || b.min.z >= me.max.z) continue;
				float top = b.max.y;
				if (top > feet + StepOffset) continue;
				if (!found || top > best) { best = top; found = true; under = c; }
			}
			return found ? best : placedFeet.Value;
		}
	}
}
