/*
 * Sets the target object's active state to EndState, then reports completion at the end of the
 * frame through a coroutine. Skipping applies the same state without dispatching anything.
 */
using UnityEngine;
using System.Collections;

namespace ComicBook.Actions {
	public class ActivateGOAction : ComicBookAction {
        [Header("Action Specific Properties")]
        public bool EndState = true;
        public GameObject target;

		public override float DoAction ()
		{
			target.SetActive (EndState);
			StartCoroutine (waitOneFrame());
			return 0f;
		}

		IEnumerator waitOneFrame() {
			yield return new WaitForEndOfFrame ();
			DispatchComplete ();
	
		}

        public override void ForceFinish ()
        {
			target.SetActive (EndState);
        }

        public override string SanityCheck() {


            return SANE;
        }
    }
}
