/*
 * Scales a Transform's local scale from startVector to endVector with DOTween, using
 * TransformAction's shared tween settings. The start scale is set in Init, or at DoAction when
 * moveToStartOnPlay is off, so the object can keep its scene scale until the action plays. The
 * tween's completion dispatches the action's completion.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
    [System.Serializable]
    public class ScaleAction : TransformAction {

        public override void Init() {
			base.Init();
            if (moveToStartOnPlay) {
                GameObjectToAnimate.localScale = startVector;
            }
		}

		public override float DoAction()
		{
			if (!moveToStartOnPlay) {
                GameObjectToAnimate.localScale = startVector;
			}

            tween = GameObjectToAnimate.DOScale(endVector, LengthPerLoop).SetDelay(delayBeforeStart);

            if (useCurve) {
                tween.SetEase(animCurve);

            }else {
                tween.SetEase(ease);

            }
            
            if (loops != 0) tween.SetLoops(loops,loopType);
            
            tween.OnComplete(DispatchComplete);
            // The duration includes loops: LengthPerLoop 2 with loops 3 returns 6.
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
