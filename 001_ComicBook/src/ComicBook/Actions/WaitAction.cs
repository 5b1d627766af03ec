/*
 * Waits Length seconds, then dispatches completion from Update rather than from the coroutine,
 * using the done flag to hand over. ForceFinish stops the coroutine and clears the flag, so a
 * skipped wait never dispatches.
 */
using UnityEngine;
using System.Collections;

namespace ComicBook.Actions {
	public class WaitAction : ComicBookAction {
        [Header("Action Specific Properties")]
        public float Length = 1.0f;
        private bool done;

        private Coroutine currentR;

        public override float DoAction()
        {
			done = false;
			currentR = StartCoroutine (DoWait ());
            return Length;
        }

        IEnumerator DoWait() {
            yield return new WaitForSeconds(Length);
            done = true;
        }

        protected override void Update()
        {
            base.Update();
            if (done ) {
				// Clearing the flag before dispatching makes completion fire once per wait.
				done = false;
                DispatchComplete();
            }
        }

        public override void ForceFinish ()
        {
			if (currentR != null) StopCoroutine (currentR);
			done = false;
        }

        public override string SanityCheck() {
           

            return SANE;
        }
    }
}
