/*
 * Runs a multiple-choice question. Init picks a correct option, fills the displays with it plus
 * distractors in randomized order, and attaches a mouse listener to each shown option's click
 * area. DoAction only enables clicking, may play the question sound, and returns -1, so the slide
 * has to wait for the answer. A release on the correct area disables clicking, stops bad-click
 * tweens and sounds, and dispatches completion. Each wrong area reacts once with a sound and a
 * fade or drop. SanityCheck enforces the inspector setup that Init indexes into.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using DG.Tweening;

namespace ComicBook.Actions {

	public class QuestionAction : ComicBookAction {

        [Header("Answer properties")]
        public SpriteRenderer[] optionDisplays;
        public Collider2D[] ClickArea;
        public Sprite[] options;

        public bool allSpritesCanBeCorrect;

        /// <summary>
        /// Positions in options, read only when allSpritesCanBeCorrect is false.
        /// </summary>
        public int[] correctSpriteIndexes;

        [Header("Question properties if \"All Sprites Can Be Correct\"")]
        public QuestionMode questionMode = QuestionMode.IMAGE;
        public Sprite[] questionSprites;
        public SpriteRenderer questionDisplay;
        public AudioClip[] questionSounds;

        [Header("Wrong click properties")]
        public ActionOnClick ActionOnBadClick;
        public Color BadClickFadeTarget;

        public AudioClip badClickSound;
        public float actionOnBadClickLength;
        

        [Header("Debug")]
        [ReadOnly]
        public bool canClick;

        /// <summary>
        /// Sounds started by wrong clicks, kept so that a correct click can stop any still playing.
        /// </summary>
        List<AudibleSound> playingBad = new List<AudibleSound>();
        /// <summary>
        /// Areas already clicked wrongly, so each one reacts only once.
        /// </summary>
        List<GameObject> badClicks = new List<GameObject>();
        List<Tween> allBadTweens = new List<Tween>();

        SoundClip badSound;

        /// <summary>
        /// The click area whose release counts as the right answer, set in Init.
        /// </summary>
        GameObject correctAnswer;
        /// <summary>
        /// Index into options of the right answer. In allSpritesCanBeCorrect mode it also indexes
        /// questionSprites and questionSounds.
        /// </summary>
        int correctIndex;

        public override void Init()
        {
            base.Init();
            // The bad-click sound is registered once on the SFX layer and replayed for each wrong
            // click. It stays null when no clip is set.
            badSound = badClickSound != null ? SoundManager.getInstance().addSound(badClickSound, "SFX") : null;
            // groupRandomizer draws over all options to supply distractors, separately from
            // randomizer, which picks the answer.
            Randomizer groupRandomizer = new Randomizer(options);
            Randomizer randomizer;
            if (allSpritesCanBeCorrect) {
                randomizer = new Randomizer(options);
            }
            else {
                randomizer = new Randomizer(correctSpriteIndexes);
            }

            // In restricted mode the drawn value is used as a position within
            // correctSpriteIndexes: with {2,5} and a draw of 1, correctIndex is 5.
            correctIndex = allSpritesCanBeCorrect ? randomizer.getRandom() : correctSpriteIndexes[randomizer.getRandom()];

            if (allSpritesCanBeCorrect && (questionMode == QuestionMode.IMAGE || questionMode == QuestionMode.BOTH)) {
                
                questionDisplay.sprite = questionSprites[correctIndex];
            }

            // The correct option goes in first, then distractors that are no correct option are
            // added until every display is filled. This needs enough options that are not correct.
            List<int> displayedIndexes = new List<int>();
            displayedIndexes.Add(correctIndex);
            while (displayedIndexes.Count < optionDisplays.Length) {
                int rand = groupRandomizer.getRandom();
                // A draw is kept only if it is not the answer and, in restricted mode, not any
                // other correct option, so exactly one correct sprite is shown.
                if (rand != correctIndex && (allSpritesCanBeCorrect || System.Array.IndexOf(correctSpriteIndexes, rand) == -1)) {
                    displayedIndexes.Add(rand);
                }
            }

            // The answer was added first, so the list is passed through ArrayUtils.randomizeList
            // before being mapped to displays.
            ArrayUtils.randomizeList(ref displayedIndexes);

            for (int i = 0; i < displayedIndexes.Count; i++) {
                // Display i and ClickArea i are paired by position, which SanityCheck backs by
                // matching lengths and parenting.
                optionDisplays[i].sprite = options[displayedIndexes[i]];
                if (displayedIndexes[i] == correctIndex) {
                    correctAnswer = ClickArea[i].gameObject;
                    
                }
                // Every shown area, right or wrong, reports to doClick, which tells them apart by
                // comparing with correctAnswer.
                ClickArea[i].gameObject.AddComponent<MouseEventSystem>().MouseEvent += doClick;

            }

        }

        private void doClick(GameObject target, MouseEventType type) {
            // Only releases count, and none before DoAction sets canClick or after a correct
            // answer clears it.
            if (type != MouseEventType.RELEASED || !canClick) return;

            if (target == correctAnswer) {
                canClick = false;
                goodClick(target);
            }
            else {
                if (!badClicks.Contains(target)) {
                    badClicks.Add(target);
                    badClick(target);
                }
            }
        }

        private void badClick(GameObject target) {
            // Each played instance is kept so that goodClick can stop it.
            if (badSound != null) playingBad.Add(badSound.Play());

            if (ActionOnBadClick != ActionOnClick.NONE) {
                // The search only confirms that the target belongs to ClickArea; no later step
                // uses the position it finds.
                int clickPos = -1;
                for (int i = 0; i < ClickArea.Length; i++) {
                    if (ClickArea[i].gameObject == target) {
                        clickPos = i;
                    }
                }

                if (clickPos == -1) {
                    Debug.LogError("Something went horribly wrong, click area not found!");
                    return;
                }

                if (ActionOnBadClick == ActionOnClick.TAKE_OUT) {
                    // TAKE_OUT slides the whole click area down to world y -15 at a linear rate.
                    allBadTweens.Add(target.transform.DOMoveY(-15, actionOnBadClickLength).SetEase(Ease.Linear));
                    
                }
                else {
                    // FADE tints every SpriteRenderer on the area and under it toward
                    // BadClickFadeTarget.
                    SpriteRenderer[] allSpritesUnderOption = target.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer sprite in allSpritesUnderOption) {
                        allBadTweens.Add(sprite.DOColor(BadClickFadeTarget,actionOnBadClickLength).SetEase(Ease.Linear));
                    }
                    
                }

            }
        }

        private void goodClick(GameObject target) {
            // Kill(true) jumps each bad-click tween to its end state before the slide moves on.
            foreach (Tween t in allBadTweens) {
                t.Kill(true);
            }

            foreach (AudibleSound aSound in playingBad) {
                aSound.Stop();
            }

            DispatchComplete();
        }

        public override float DoAction()
        {
            canClick = true;
            if(allSpritesCanBeCorrect) {

                if (questionMode == QuestionMode.SOUND || questionMode == QuestionMode.BOTH) {
                    // The question clip is registered with SoundManager on each DoAction and
                    // played; completion never waits on it.
                    SoundManager.getInstance().addSound(questionSounds[correctIndex]).Play();

                }
            }
            // No length can be known, so -1 is returned; completion comes only from goodClick.
            return -1;
        }

        public override void ForceFinish ()
        {
            // Skipping is refused; ComicBookSlide.DoSkipAction also stops at a QuestionAction
            // before calling this.
            Debug.LogError("This type of action cannot be skiped!");
        }

        public override string SanityCheck() {
            // Without waiting, the slide would move past the question before the user answers.
            if(!WaitToFinishBeforeNextAction) {
                return "This action must not autoforward. User must answer question before he can continue!";
            }

            if (optionDisplays == null || options == null) {
                return "SpriteRenderer list and sprite list must be defined!";
            }
            if (optionDisplays.Length == 0 || options.Length == 0) {
                return "SpriteRenderer list and sprite list must be defined!";
            }

            if (options.Length < optionDisplays.Length) {
                return "Have less options than places to display them. You either need less places to display or more options.";
            }

            if(!allSpritesCanBeCorrect) {
                if (correctSpriteIndexes == null) {
                    return "If there are specific correct sprites correct sprite indexes list must be defined!";
                }

                if (correctSpriteIndexes.Length == 0) {
                    return "If there are specific correct sprites correct sprite indexes list must be defined!";
                }

                // One correct option plus enough non-correct ones must fill the displays: 4
                // displays with correct indexes {0,3} need at least 3 + 2 = 5 options.
                int minPosibleOptions = (optionDisplays.Length - 1) + correctSpriteIndexes.Length;
                if(options.Length<minPosibleOptions) {
                    return "In order to display "+ optionDisplays.Length + " options while having only 1 good answer on screen, you most have a minimum of "+ minPosibleOptions 
                        +" possible options!";
                }

            }
            else {
                bool imageReqired = questionMode == QuestionMode.IMAGE || questionMode == QuestionMode.BOTH;
                bool soundRequired = questionMode == QuestionMode.SOUND || questionMode == QuestionMode.BOTH;

                // These flags start true, meaning failed, and become false only when the matching
                // assets pass.
                bool imageCheck = true;
                bool soundCheck = true;


                if (imageReqired) {
                    if (questionSprites != null && questionSprites.Length== options.Length && questionDisplay != null) {
                        imageCheck = false;
                    }
                }

                if (soundRequired) {
                    if (questionSounds!= null && questionSounds.Length == options.Length) {
                        soundCheck = false;
                    }
                }

                bool sanityCheckFailed = false;
                // Only the checks the mode requires decide the result; BOTH fails if either part
                // fails.
                switch (questionMode)
                {
                    case QuestionMode.SOUND: sanityCheckFailed = soundCheck; break;
                    case QuestionMode.IMAGE: sanityCheckFailed = imageCheck; break;
                    case QuestionMode.BOTH: sanityCheckFailed = imageCheck || soundCheck; break;
                }
                if (sanityCheckFailed) return "You have enabled allSpritesCanBeCorrect, but something is wrong in the Question properties section!" ;
            }

            if (ClickArea.Length != optionDisplays.Length) {
                return "Each display must have a designated click area!";
            }

            for (int i=0; i<ClickArea.Length;i++) {
                // Each option's SpriteRenderer must be on its click area or be a direct child of
                // it, the same hierarchy badClick tweens.
                if(ClickArea[i].gameObject != optionDisplays[i].gameObject 
                    && ClickArea[i].transform != optionDisplays[i].transform.parent) {
                    return "SpriteRenderers used to display options must be either on/a direct child of the click area!";
                }
            }

            if(ActionOnBadClick != ActionOnClick.NONE) {
                if (actionOnBadClickLength == 0) {
                    return "If you want to run an animation when a user answers the question, actionOnClickLength cannot be 0!";
                }
            }

            return SANE;
        }

        public enum QuestionMode{ SOUND=0,IMAGE=1,BOTH=2}
        public enum ActionOnClick { NONE = 0, FADE = 1, TAKE_OUT = 2 }
    }
}
