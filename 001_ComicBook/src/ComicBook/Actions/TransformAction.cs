/*
 * Holds the inspector settings that the move, rotate and scale actions share: target, start and
 * end vectors, duration per loop, loops, easing and start delay. Subclasses store their tween in
 * tween, which ForceFinish kills with completion, so DoAction must have run first.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
    public abstract class TransformAction : ComicBookAction {

        [Header("Action Specific Properties")]

        public Transform GameObjectToAnimate;
        [Tooltip("Length (in seconds) of the tween. If Tween is looping each loop will take this much time!")]
        public float LengthPerLoop;

        public int loops;
        public LoopType loopType;

        public Ease ease = Ease.Linear;

        public AnimationCurve animCurve;
        public bool useCurve;

        public bool moveToStartOnPlay = true;

        public Vector3 startVector;
        public Vector3 endVector;

        public float delayBeforeStart = 0.5f;

        protected Tweener tween;

		public override void ForceFinish ()
		{
			tween.Kill (true);
		}
    }
}
