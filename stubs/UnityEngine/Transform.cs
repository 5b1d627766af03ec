// Stand-in for Unity's Transform: position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			// Only the world position and rotation are restored. Unity's SetParent with
			// worldPositionStays also changes localScale to keep the world scale, but this stub
			// leaves localScale as it was.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Matrix4x4 localToWorldMatrix
		{
			get {
				Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
				return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRot = localRot * turn;
			else rotation = turn * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRot = localRot * turn;
			else rotation = turn * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// A root transform gives 0 in this stub. Unity instead returns the root's index among the
		/// scene's root objects.
		/// </summary>
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public bool IsChildOf(Transform p) { return this == p || (parentTransform != null && parentTransform.IsChildOf(p)); }

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform c in current.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
