/*
 * Shakes a Transform's position, rotation or scale with a DOTween shake, with per-axis strength
 * set by shakeAmmount. DoAction builds the tween for the chosen ShakeType, then applies delay,
 * ease and loops and hooks completion to DispatchComplete. ForceFinish kills the tween, so it
 * needs DoAction to have run first.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
    public class ShakeAction : ComicBookAction {

        public enum ShakeType { POSITION, ROTATION, SCALE }

		public Transform GameObjectToAnimate;
		public Vector3 shakeAmmount;

		public ShakeType shakeType;

		public float LengthPerLoop;

        public int loops;
		public LoopType loopType;

        public Ease ease = Ease.Linear;
        public AnimationCurve animCurve;
        public bool useCurve;

        public float delayBeforeStart = 0.5f;

		protected Tweener tween;


        public override float DoAction()
        {
			// Each case replaces tween, so ForceFinish can reach only the most recent shake.
			switch (shakeType)
			{
			case ShakeType.POSITION:
				tween = GameObjectToAnimate.DOShakePosition(LengthPerLoop, shakeAmmount);

				break;
			case ShakeType.ROTATION:
					tween = GameObjectToAnimate.DOShakeRotation(LengthPerLoop, shakeAmmount);
				break;
			case ShakeType.SCALE:
					tween = GameObjectToAnimate.DOShakeScale(LengthPerLoop, shakeAmmount);
                    break;
			}

			tween.SetDelay(delayBeforeStart);

            if (useCurve) {
                tween.SetEase(animCurve);

            }
            else {
                tween.SetEase(ease);

            }

            

            if (loops != 0) tween.SetLoops(loops,loopType);



            tween.OnComplete(DispatchComplete);
            // With loops -1 the shake repeats forever and OnComplete never fires, which is why
            // SanityCheck forbids waiting on it.
            return tween.Duration(true);
        }

		public override void ForceFinish ()
		{
			tween.Kill (true);
		}

		public override string SanityCheck() {
			if (loops == -1 && WaitToFinishBeforeNextAction) {
				return "Cannot have a looping action with WaitToFinish since it will never finish!";
			}

			return SANE;
		}
    }
}
