// Stand-in for Unity's Coroutine: a running IEnumerator of a MonoBehaviour, stepped by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		float resumeAt;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Holds(IEnumerator routine) { return stack.Contains(routine); }

		/// <summary>Steps the routine if what it waits for is over. endOfFrame is true in the pass
		/// after OnGUI, when only WaitForEndOfFrame waits are released.</summary>
		internal void Step(bool endOfFrame)
		{
			if (done) return;
			if (waitingFor is WaitForEndOfFrame != endOfFrame) return;
			if (waitingFor is WaitForSeconds && Time.time < resumeAt) return;
			if (waitingFor is Coroutine && !((Coroutine)waitingFor).done) return;
			if (waitingFor is WWW && !((WWW)waitingFor).isDone) return;
			Advance();
		}

		/// <summary>Runs the routine up to its next yield.</summary>
		internal void Advance()
		{
			waitingFor = null;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator) {
					stack.Push((IEnumerator)current);
					continue;
				}
				waitingFor = current;
				if (current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			done = true;
		}
	}
}
