// Stand-in for Unity's Object: the base of every engine object (name, ==/null on destroyed objects,
// Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;

		/// <summary>
		/// Unlike Unity, which throws when a destroyed object's name is read or set, this stub
		/// still gets and sets it.
		/// </summary>
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return instanceId; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Copy of a non-scene object (skin, material, clip); GameObjects and components
		/// are copied with their hierarchy by World.</summary>
		internal virtual Object CloneObject() { Object copy = (Object)MemberwiseClone(); return copy; }

		public static Object Instantiate(Object original) { return World.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)World.Instantiate(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)World.Instantiate(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { World.KeepOnLoad(target); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = World.FindObjects(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}
}
