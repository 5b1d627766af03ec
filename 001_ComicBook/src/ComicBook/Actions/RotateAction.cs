/*
 * Rotates a Transform's Euler angles from startVector to endVector with DOTween, using
 * TransformAction's shared tween settings. The start rotation is applied in Init, or at DoAction
 * when moveToStartOnPlay is off. Completion is dispatched from the tween, and DoAction returns its
 * full looped duration.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
    public class RotateAction : TransformAction {

        /// <summary>
        /// Passed to DORotate to choose how the angle change is travelled, such as the shortest
        /// path, going beyond 360 degrees, or adding to the current angles.
        /// </summary>
        public RotateMode rotationMode;

        public override void Init() {
			base.Init();
            if (moveToStartOnPlay) {
                GameObjectToAnimate.eulerAngles = startVector;
            }
		}

		public override float DoAction()
		{
			if (!moveToStartOnPlay) {
                GameObjectToAnimate.eulerAngles = startVector;
			}

            tween = GameObjectToAnimate.DORotate(endVector, LengthPerLoop, rotationMode).SetDelay(delayBeforeStart);

            if (useCurve) {
                tween.SetEase(animCurve);

            }else {
                tween.SetEase(ease);

            }
            
            if (loops != 0) tween.SetLoops(loops,loopType);
            
            tween.OnComplete(DispatchComplete);
            return tween.Duration(true);
		}

        public override string SanityCheck() {
            if (loops == -1 && WaitToFinishBeforeNextAction) {
                return "Cannot have a looping action with WaitToFinish since it will never finish!";
            }

            return SANE;
        }
        public override string ToString()
        {
            return ActionTag + " - Scale - " + Index;
        }

       
    }
}
