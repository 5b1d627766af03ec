/*
 * Runs a listen-and-choose game in which every answer is announced in turn and one fixed child,
 * correctIndex, is the right pick. Start registers the clips, subscribes the answers and the
 * per-answer listen buttons, then calls PutQuestion, which deals a child to each answer and starts
 * AnswerSound at -1. AnswerSound then chains itself through every answer, sliding each one into
 * place and playing its word, and opens clicks only after the last one. Listen buttons replay
 * single words. A correct click hides the buttons, centres the answer and, through EndGame, plays
 * stars before the game ends.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// The listen and choose interactivity game with a listen button per answer
/// </summary>
public class InteractivitateCap3Game1 : ComicBookGameScript
{
#region Const

#region Serialize Field

    #region Coupling
    
    /// <summary>
    /// The answers.
    /// Coupled in the scene
    /// </summary>
    public ObjectSequence[] answers;

    /// <summary>
    /// The answers fx clip
    /// </summary>
    public AudioClip[] answersFX;

    /// <summary>
    /// The good fx.
    /// Coupled in the scene
    /// </summary>
    public AudioClip goodFX;

    /// <summary>
    /// The bad fx.
    /// Coupled in the scene
    /// </summary>
    public AudioClip badFX;

    /// <summary>
    /// Extra seconds to wait after the last answer's word before clicks open.
    /// </summary>
    public float timeBetweenSounds;

    /// <summary>
    /// Seconds for each slide, scale, fade and move, and the pause before each word.
    /// </summary>
    public float timeToShowAnswer;

    /// <summary>
    /// One button per answer, in the same order as answers; a button's position picks the word it
    /// replays.
    /// </summary>
    public ObjectSequence[] listenButtons;

    /// <summary>
    /// The child index that counts as correct, whichever answer shows it.
    /// </summary>
    public int correctIndex;

    public ParticleSystemCleaner starFX;

    #endregion
#endregion

#region Private Field
    /// <summary>
    /// The answers randomizer
    /// </summary>
    private Randomizer answersRand;

    /// <summary>
    /// The sound manager
    /// </summary>
    private SoundManager sManager;

    /// <summary>
    /// The sound clip
    /// </summary>
    private SoundClip[] answersFXClips;

    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    private AudibleSound currentSound;

    /// <summary>
    /// Closed until the last word has played, and closed again after a correct answer.
    /// </summary>
    private bool canClick;

    /// <summary>
    /// Each listen button's running skin swap, so a replay restarts it.
    /// </summary>
    private Coroutine[] skinSwaps;
#endregion
#endregion

#region Methods
#region Unity Methods

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        answersFXClips = sManager.addSounds(answersFX, SoundCategory.VOICE).ToArray();

        goodFXClip = sManager.addSound(goodFX, SoundCategory.SFX);
        badFXClip = sManager.addSound(badFX, SoundCategory.SFX);

        answersRand = new Randomizer(answers);

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doAnswersClick;
        }

        // One slot per button, filled on that button's first replay.
        skinSwaps = new Coroutine[listenButtons.Length];
        for (int i = 0; i < listenButtons.Length; i++)
        {
            listenButtons[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doListenClick;
        }

        PutQuestion();
    }
    #endregion

#region Class Methods

    /// <summary>
    /// Stops any clip and replays the word of the answer at the button's position, without sliding
    /// the answer or touching canClick.
    /// </summary>
    private void doListenClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (currentSound != null)
            {
                currentSound.Stop();
            }

            int buttonIndex = System.Array.IndexOf(listenButtons, target);
            StartCoroutine(AnswerSound(buttonIndex, true, buttonIndex));
        }
    }

    private void doAnswersClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            // Checks the shown child, not the answer's position, against correctIndex.
            if (correctIndex == target.CurrentChildIndex)
            {
                canClick = false;
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                // The listen buttons are hidden so that no replay runs during the ending.
                foreach (ObjectSequence btn in listenButtons)
                {
                    btn.gameObject.SetActive(false);
                }
                for (int i = 0; i < answers.Length; i++)
                {
                    if (target == answers[i])
                    {
                        // The chosen answer grows to 1.5 times and then moves to the world origin;
                        // the other answers shrink to nothing and are dimmed.
                        ScaleObject(answers[i], 1.5f, true);
                    }
                    else
                    {
                        ScaleObject(answers[i], 0);
                        ShowObject(answers[i], 0.5f);
                    }
                    // The Invoke is scheduled once, on the last pass. The growth and the delayed
                    // move take timeToShowAnswer each, so EndGame runs as the move ends.
                    if(i == answers.Length - 1)
                    {
                        Invoke("EndGame", timeToShowAnswer * 2);
                    }
                }
            }
            else
            {
                // Repeated wrong clicks do not stack the bad sound.
                if (!sManager.IsPlaying(badFXClip))
                {
                    sManager.Play(badFXClip);
                }
                Debug.Log("Bad");
                ShowObject(target, 0.5f);
            }
        }
    }

    /// <summary>
    /// Spawns stars at the world origin, where the chosen answer was moved; the game ends when they
    /// finish.
    /// </summary>
    void EndGame()
    {
        Instantiate(starFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += doStarFXDone;
    }

    private void doStarFXDone(ParticleSystemEvent target)
    {
        Debug.Log("End Game Good");
        NextLevel = "cap3game2";
        die(1);
    }

    /// <summary>
    /// The randomizer deals the shown children, so correctIndex may land on any answer.
    /// </summary>
    private void PutQuestion()
    {
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].setCurrentChildIndex(answersRand.getRandom());
        }
        StartCoroutine(AnswerSound(-1, false));
    }

    /// <summary>
    /// Each non-replay call plays one clip and starts the next call, giving the chain -1, 0, 1 ...
    /// answers.Length - 1. A replay plays one word and stops there.
    /// </summary>
    private IEnumerator AnswerSound(int index, bool replay = false, int buttonIndex = -1)
    {
        // On the first pass each answer slides into place, and its word waits for the slide to
        // finish.
        if (!replay && index != -1 && index < answers.Length)
        {
            MoveObject(answers[index]);
            yield return new WaitForSeconds(timeToShowAnswer); 
        }

        Debug.Log(index);

        // Index -1 uses the intro, clip 0; an answer showing child 2 uses clip 3.
        int clipIndex = (int)(index == -1 ? 0 : answers[index].CurrentChildIndex + 1);
        float clipDuration = answersFXClips[clipIndex].Length;
        currentSound = sManager.Play(answersFXClips[clipIndex]);
        // A replay stops the button's earlier skin swap, so the skin lasts as long as this word.
        if (replay)
        {
            if (skinSwaps[buttonIndex] != null)
                StopCoroutine(skinSwaps[buttonIndex]);
            skinSwaps[buttonIndex] = StartCoroutine(ChangeSoundButtonSkin(clipDuration, buttonIndex));
        }
        // Only the last answer's wait adds timeBetweenSounds; with three answers, that is index 2.
        yield return new WaitForSeconds(clipDuration + (index >= answers.Length - 1 ? timeBetweenSounds : 0));
        yield return new WaitForEndOfFrame();
        if (!replay)
        {
            // After the last word clicks open; otherwise the next answer is announced.
            if (index >= answers.Length - 1)
            {
                canClick = true;
            }
            else
            {
                StartCoroutine(AnswerSound(index + 1, false));
            }
        }
    }

    /// <summary>
    /// Shows child 1 of that button for the clip's length, then shows child 0 again.
    /// </summary>
    private IEnumerator ChangeSoundButtonSkin(float duration, int buttonIndex)
    {
        listenButtons[buttonIndex].setCurrentChildIndex(1);
        yield return new WaitForSeconds(duration);
        listenButtons[buttonIndex].setCurrentChildIndex(0);
    }

    /// <summary>
    /// A fadeValue of 1 fades to opaque white; 0.5 fades to a 0.25 gray at half alpha.
    /// </summary>
    private void ShowObject(ObjectSequence answer, float fadeValue = 1)
    {
        SpriteRenderer answerSprite = answer.GetCurrentSavedComponent<SpriteRenderer>();
        float colorValue = fadeValue == 1 ? 1 : 0.25f;
        answerSprite.DOColor( new Color(colorValue,colorValue, colorValue, fadeValue), timeToShowAnswer).SetEase(Ease.Linear);
    }

    /// <summary>
    /// With good set, the move to the origin is delayed by timeToShowAnswer, so it starts when the
    /// growth ends.
    /// </summary>
    private void ScaleObject(ObjectSequence answer, float scaleValue, bool good = false)
    {
        answer.transform.DOScale(Vector3.one * scaleValue, timeToShowAnswer).SetEase(Ease.Linear);
        if (good)
            answer.transform.DOMove(Vector3.zero, timeToShowAnswer).SetEase(Ease.Linear).SetDelay(timeToShowAnswer);
    }

    /// <summary>
    /// Slides the answer's parent, not the answer itself, to x = 0 over timeToShowAnswer.
    /// </summary>
    private void MoveObject(ObjectSequence answer)
    {
        answer.transform.parent.DOMoveX(0, timeToShowAnswer).SetEase(Ease.Linear);
    }
#endregion
#endregion
}
