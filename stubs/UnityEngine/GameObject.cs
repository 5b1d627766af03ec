// Stand-in for Unity's GameObject: a named, tagged object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		Transform transformComponent;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transformComponent = (Transform)World.Attach(this, typeof(Transform));
			World.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { World.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return World.Attach(this, type); }
		/// <summary>Null, with an error logged, when no component type has that name, as in Unity.</summary>
		public Component AddComponent(string className)
		{
			Type t = World.TypeByName(className);
			if (t == null) Debug.LogError("No component type is named " + className);
			return t == null ? null : AddComponent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		/// <summary>Null when no component type has that name, as in Unity.</summary>
		public Component GetComponent(string type) { Type t = World.TypeByName(type); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() { return World.Collect<T>(this, false); }
		public T[] GetComponentsInChildren<T>() { return World.Collect<T>(this, true); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { World.Send(this, methodName, value, options); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>A unit shape with its mesh, renderer and collider.</summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every primitive gets a SphereCollider here, whatever its type; Unity gives a Cube a
			// BoxCollider and a Capsule a CapsuleCollider.
			return new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(SphereCollider));
		}

		public static GameObject Find(string name) { return World.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined just matches nothing here; Unity throws for an undefined
			// tag.
			return World.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
