// Stand-in for the Unity engine's player loop: the objects of the loaded scene, component lifecycle
// (Awake, OnEnable, Start, OnDisable, OnDestroy), messages, coroutines, Invoke, Destroy and scene loads.
// Internal; the host drives it through UnityEngine.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static object pendingLoad;
		static int loading;

		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float at;
		}

		internal static void Reset()
		{
			foreach (GameObject go in Objects.ToArray()) go.destroyed = true;
			foreach (Behaviour b in Behaviours) b.destroyed = true;
			Objects.Clear(); Behaviours.Clear(); coroutines.Clear(); invocations.Clear(); toDestroy.Clear();
			kept.Clear(); pendingAwake.Clear(); Scenes.Clear();
			loadedLevel = -1; loadedLevelName = ""; pendingLoad = null; loading = 0;
		}

		internal static void Register(GameObject go) { Objects.Add(go); }

		internal static Component Attach(GameObject go, Type type)
		{
			foreach (RequireComponentAttribute r in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if (go.GetComponent(r.requiredType) == null) Attach(go, r.requiredType);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null) {
				Behaviours.Add(b);
				if (loading > 0) pendingAwake.Add(b);
				else if (go.activeInHierarchy) Wake(b);
			}
			return c;
		}

		static void Wake(Behaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Message(b, "Awake");
			if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.enabledFlag == value) return;
			b.enabledFlag = value;
			if (!b.awoken || !b.gameObject.activeInHierarchy) return;
			Message(b, value ? "OnEnable" : "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfFlag == value) return;
			List<Behaviour> affected = Behaviours.Where(b => b.transform.IsChildOf(go.transform) && !b.destroyed).ToList();
			Dictionary<Behaviour, bool> before = affected.ToDictionary(b => b, b => b.gameObject.activeInHierarchy);
			go.activeSelfFlag = value;
			foreach (Behaviour b in affected) {
				bool now = b.gameObject.activeInHierarchy;
				if (now == before[b]) continue;
				if (now) {
					if (!b.awoken) Wake(b);
					else if (b.enabledFlag) Message(b, "OnEnable");
				}
				else {
					if (b.awoken && b.enabledFlag) Message(b, "OnDisable");
					StopCoroutines(b as MonoBehaviour, c => true);
				}
			}
		}

		internal static Type TypeByName(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types) if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// ---------------------------------------------------------------- messages

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && (m.GetParameters().Length == argCount || (argCount == 1 && m.GetParameters().Length == 0))) {
						if (found == null || m.GetParameters().Length == argCount) found = m;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name with no or one argument; returns what it returns.</summary>
		internal static object Call(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name, arg == null ? 0 : 1);
			if (m == null && arg == null) m = FindMethod(target.GetType(), name, 1);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try {
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static bool Has(Component target, string name) { return FindMethod(target.GetType(), name, 0) != null || FindMethod(target.GetType(), name, 1) != null; }

		/// <summary>Sends an engine message (Awake, Update, OnTriggerEnter ...); an IEnumerator result
		/// starts as a coroutine, as Unity does for Start. An exception is logged and the frame goes on, as in the player.</summary>
		internal static void Message(Component target, string name, object arg = null)
		{
			if (target.destroyed) return;
			try {
				object result = Call(target, name, arg);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result, name);
			}
			catch (Exception e) {
				Debug.LogException(e);
			}
		}

		internal static void Send(GameObject go, string name, object arg, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && Has(c, name)) {
					received = true;
					Message(c, name, arg);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("Nothing received the message " + name);
		}

		// ---------------------------------------------------------------- lookup

		/// <summary>The components of type T on the object, or (children) on it and its active descendants.</summary>
		internal static T[] Collect<T>(GameObject go, bool children)
		{
			List<T> found = new List<T>();
			foreach (Transform t in children ? Descendants(go.transform) : new[] { go.transform }) {
				if (children && !t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components) if (c is T && !c.destroyed) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		static IEnumerable<Transform> Descendants(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToArray()) foreach (Transform d in Descendants(c)) yield return d;
		}

		internal static List<Object> FindObjects(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Objects) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found;
		}

		/// <summary>GameObject.Find: an active object by name, or by a path of names ("/root/child"
		/// from a root, "a/b" from any object named a).</summary>
		internal static GameObject Find(string path)
		{
			bool fromRoot = path.StartsWith("/");
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Objects) {
				if (go.destroyed || go.name != parts[0] || (fromRoot && go.transform.parent != null)) continue;
				Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// ---------------------------------------------------------------- destroy and copy

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.transform.destroyed = true;
				go.destroyed = true;
				Objects.Remove(go);
				kept.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				Behaviour b = comp as Behaviour;
				if (b != null && b.awoken) {
					if (b.enabledFlag && b.gameObject.activeInHierarchy) Message(b, "OnDisable");
					Message(b, "OnDestroy");
				}
				StopCoroutines(comp as MonoBehaviour, c => true);
				CancelInvoke(comp as MonoBehaviour);
				comp.owner.components.Remove(comp);
				if (b != null) Behaviours.Remove(b);
			}
			obj.destroyed = true;
		}

		internal static void Detach(GameObject go)
		{
			foreach (Transform t in Descendants(go.transform).ToList()) {
				Objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) {
					Behaviours.Remove(c as Behaviour);
					pendingAwake.Remove(c as Behaviour);
				}
			}
		}

		internal static void KeepOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) kept.Add(go.transform.root.gameObject);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (go == null) return original.CloneObject();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			loading++;
			GameObject copy = CopyTree(go, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				Component from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					// Every instance field declared below MonoBehaviour, Behaviour or Component is
					// copied, including private and non-serialized ones. A reference to anything
					// other than a cloned Object stays shared between original and copy. Unity's
					// Instantiate copies only serialized fields, and it gives the clone its own
					// lists and arrays.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(from);
						Object asObject = value as Object;
						Object mapped;
						if (asObject != null && map.TryGetValue(asObject, out mapped)) value = mapped;
						f.SetValue(pair.Value, value);
					}
				}
				if (from is Behaviour) ((Behaviour)pair.Value).enabledFlag = ((Behaviour)from).enabledFlag;
			}
			copy.name = go.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			loading--;
			WakePending();
			Object result;
			return map.TryGetValue(original, out result) ? result : copy;
		}

		static GameObject CopyTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(go.name);
			copy.tag = go.tag;
			copy.layer = go.layer;
			copy.activeSelfFlag = go.activeSelfFlag;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localRotation = go.transform.localRotation;
			copy.transform.localScale = go.transform.localScale;
			map[go] = copy;
			map[go.transform] = copy.transform;
			foreach (Component c in go.components) if (!(c is Transform)) map[c] = Attach(copy, c.GetType());
			foreach (Transform child in go.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void WakePending()
		{
			if (loading > 0) return;
			while (pendingAwake.Count > 0) {
				Behaviour[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (Behaviour b in batch) if (b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		// ---------------------------------------------------------------- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			try { c.Advance(); }
			catch (Exception e) { c.done = true; Debug.LogException(e); }
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if ((object)owner == null) return;
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner == (object)owner && which(c)) {
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time)
		{
			invocations.Add(new Invocation { owner = owner, name = name, at = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner) { invocations.RemoveAll(i => i.owner == (object)owner); }

		// ---------------------------------------------------------------- scenes

		internal static void LoadScene(object nameOrIndex)
		{
			int index = nameOrIndex is int ? (int)nameOrIndex : Scenes.FindIndex(s => s.Key == (string)nameOrIndex);
			string name = nameOrIndex is int ? (index < Scenes.Count ? Scenes[index].Key : "") : (string)nameOrIndex;
			foreach (GameObject go in Objects.ToArray()) {
				if (go.transform.parent == null && !kept.Contains(go)) DestroyNow(go);
			}
			toDestroy.Clear();
			loadedLevel = index;
			loadedLevelName = name;
			loading++;
			if (index >= 0 && index < Scenes.Count) Scenes[index].Value();
			loading--;
			WakePending();
			foreach (Behaviour b in Behaviours.ToArray()) Message(b, "OnLevelWasLoaded", index);
		}

		// ---------------------------------------------------------------- the frame

		static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.enabledFlag && b.gameObject.activeInHierarchy; }

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.BeginFrame();

			// Start before a behaviour's first update, also for behaviours made by another's Start.
			for (bool again = true; again; ) {
				again = false;
				foreach (Behaviour b in Behaviours.ToArray()) {
					if (!b.started && Runs(b)) {
						b.started = true;
						again = true;
						Message(b, "Start");
					}
				}
			}
			// FixedUpdate and the rigidbody step run once per frame, using the frame's scaled
			// deltaTime. Unity instead runs as many fixed steps as the elapsed time holds, each
			// fixedDeltaTime long.
			if (Time.timeScale > 0) foreach (Behaviour b in Behaviours.ToArray()) if (Runs(b) && b.started) Message(b, "FixedUpdate");
			if (Time.timeScale > 0) Rigidbody.Step(Time.deltaTime);
			Physics.MouseEvents();
			foreach (Behaviour b in Behaviours.ToArray()) if (Runs(b) && b.started) Message(b, "Update");

			foreach (Invocation i in invocations.ToArray()) {
				if (Time.time < i.at || !invocations.Contains(i)) continue;
				invocations.Remove(i);
				if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy) Message(i.owner, i.name);
			}
			StepCoroutines(false);

			foreach (Behaviour b in Behaviours.ToArray()) if (Runs(b) && b.started) Message(b, "LateUpdate");

			GUI.Pass(Behaviours.Where(b => Runs(b) && b.started && Has(b, "OnGUI")).ToList());
			StepCoroutines(true);

			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray()) {
				if (Time.time >= d.Value) {
					toDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			}
			coroutines.RemoveAll(c => c.done);
			Input.EndFrame();

			if (pendingLoad != null) {
				object load = pendingLoad;
				pendingLoad = null;
				LoadScene(load);
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				try { c.Step(endOfFrame); }
				catch (Exception e) { c.done = true; Debug.LogException(e); }
			}
		}
	}
}
