/*
 * Fades a SpriteRenderer's alpha with a DOTween color tween. Init builds the start and end colors
 * from the renderer's current color, changing only alpha, and may snap the renderer to the start
 * color at once. DoAction builds the tween, hooks its completion to DispatchComplete and returns
 * its full looped duration. ForceFinish kills that tween, so DoAction must have run before it.
 */
using UnityEngine;
using DG.Tweening;

namespace ComicBook.Actions {
	public class FadeAction : ComicBookAction {
        [Header("Action Specific Properties")]
        public SpriteRenderer GameObjectToFade;
        public bool moveToStartOnPlay = true;

		public float startAlpha;
        [Tooltip("Length (in seconds) of the tween. If Tween is looping each loop will take this much time!")]
        public float LengthPerLoop;

        public int loops;
		public LoopType loopType;

        public Ease ease = Ease.Linear;
        public AnimationCurve animCurve;
        public bool useCurve;
        public float targetAlpha = 1f;

		[ReadOnly][SerializeField]
		Color startColor;
        [ReadOnly]
        [SerializeField]
        Color endColor;

        public float delayBeforeStart = 0.5f;

        Tweener tween;


		public override void Init() {
			base.Init();
			// Both colors keep the renderer's RGB as it is at Init: white with startAlpha 0 and
			// targetAlpha 1 fades from (1,1,1,0) to (1,1,1,1).
			startColor = GameObjectToFade.color;
			startColor.a = startAlpha;
            endColor = GameObjectToFade.color;
            endColor.a = targetAlpha;

            if (moveToStartOnPlay) {
                GameObjectToFade.color = startColor;
            }
		}

		public override float DoAction()
		{
			if (!moveToStartOnPlay) {
                GameObjectToFade.color = startColor;
			}

            tween = GameObjectToFade.DOColor(endColor, LengthPerLoop).SetDelay(delayBeforeStart);

            if (useCurve) {
                tween.SetEase(animCurve);
            }
            else {
                tween.SetEase(ease);

            }   

            

            // Zero keeps the tween's default single play. -1 repeats forever, and SanityCheck
            // rejects that when the slide waits for completion.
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

        public override void ForceFinish ()
        {
            tween.Kill(true);
        }
    }
}
