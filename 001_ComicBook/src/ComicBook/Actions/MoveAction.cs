/*
 * Moves a Transform in world space from startVector to endVector with DOTween, using
 * TransformAction's shared tween settings. The position is snapped to the start in Init, or only
 * when DoAction runs if moveToStartOnPlay is off. The tween's completion dispatches the action's
 * completion, and DoAction returns the tween's full looped duration.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
    [System.Serializable]
    [ExecuteInEditMode]
    public class MoveAction : TransformAction {

        Vector3 oldTransformStartPosition = Vector3.negativeInfinity;
        Vector3 oldTransformEndPosition = Vector3.negativeInfinity;

        public override void Init() {
			base.Init();
            if (moveToStartOnPlay) {
                GameObjectToAnimate.position = startVector;

            }
		}

        public override float DoAction()
        {
            if (!moveToStartOnPlay) {
                GameObjectToAnimate.position = startVector;
            }
            // The false argument turns off snapping the position to whole units.
            tween = GameObjectToAnimate.DOMove(endVector, LengthPerLoop, false).SetDelay(delayBeforeStart);

            if (useCurve) {
                tween.SetEase(animCurve);

            }
            else {
                tween.SetEase(ease);
            }

            if (loops != 0) tween.SetLoops(loops, loopType);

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
            return ActionTag + " - Move - " + Index;
        }

        protected override void Update()
        {
            base.Update();
        }
    }
}
