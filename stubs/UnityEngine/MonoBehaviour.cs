// Stand-in for Unity's MonoBehaviour: a script whose messages (Awake, Start, Update, OnGUI, ...)
// the frame loop calls, with coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Hands every coroutine start and stop, and Invoke, to the host's World, keyed by this script.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return World.StartCoroutine(this, (IEnumerator)World.Call(this, methodName, value), methodName);
		}
		public void StopCoroutine(string methodName) { World.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { World.StopCoroutines(this, c => c.Holds(routine)); }
		public void StopCoroutine(Coroutine routine) { World.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { World.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }
	}
}
