/*
 * Runs a listen-and-choose quiz in which a spoken word names one of the answers. Start registers
 * the clips, subscribes the answers and the listen button, then calls InitLevel, which deals a
 * child to each answer and plays the intro through AnswerSound(-1). After the intro, each
 * PutQuestion call restores the answers and, after timeToShowAnswer, has PutAnswerSound pick an
 * answer and play its word, after which clicks open. A correct click enlarges the answer and dims
 * the rest. The end of that tween calls PutQuestion again, until toAsk questions have been asked.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The listen and choose interactivity game with a single replay button
/// </summary>
public class InteractivitateCap2Game2 : ComicBookGameScript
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
    /// Extra seconds to wait after the intro clip before the first question.
    /// </summary>
    public float timeBetweenSounds;

    /// <summary>
    /// Seconds for each fade and scale tween, and the pause before each word is played.
    /// </summary>
    public float timeToShowAnswer;

    public ObjectSequence listenButton;

    /// <summary>
    /// Number of questions asked before the game ends.
    /// </summary>
    [Range(1, 5)]
    public int toAsk;
    #endregion
#endregion

#region Private Field
    /// <summary>
    /// Counts PutQuestion calls; it passes toAsk on the call after the last question.
    /// </summary>
    [ReadOnly] public int asked;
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

    private bool canClick;
    /// <summary>
    /// Position in answers of the answer being asked, or -1 while the intro plays.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// The listen button's running skin swap, kept so that a replay can restart it.
    /// </summary>
    private Coroutine skinSwap;
#endregion
#endregion

#region Methods
#region Unity Methods

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        // answersFXClips[0] is the intro; clip k + 1 is the word for child index k.
        answersFXClips = sManager.addSounds(answersFX, SoundCategory.VOICE).ToArray();

        goodFXClip = sManager.addSound(goodFX, SoundCategory.SFX);
        badFXClip = sManager.addSound(badFX, SoundCategory.SFX);

        answersRand = new Randomizer(answers);

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doAnswersClick;
        }
        listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doListenClick;

        InitLevel();
    }
    #endregion

#region Class Methods

    /// <summary>
    /// Stops any playing clip and replays the current word as a replay, which swaps the button skin
    /// but leaves canClick as it is.
    /// </summary>
    private void doListenClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (currentSound != null)
            {
                currentSound.Stop();
            }
            StartCoroutine(AnswerSound(currentIndex, true));
        }
    }

    /// <summary>
    /// The answer's position in answers, not its shown child, decides whether it is the one asked.
    /// </summary>
    private void doAnswersClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            int answerIndex = System.Array.IndexOf(answers, target);
            if (currentIndex == answerIndex)
            {
                canClick = false;
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                // The chosen answer is enlarged while every other answer is dimmed; the end of the
                // enlargement starts the next question.
                foreach(ObjectSequence answer in answers)
                {
                    if(target == answer)
                    {
                        MoveObject(target);
                    }
                    else
                    {
                        ShowObject(answer, 0.5f);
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
    /// Deals a child to each answer with the randomizer, then resets it so the questions draw from
    /// a full set again.
    /// </summary>
    private void InitLevel()
    {
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].setCurrentChildIndex(answersRand.getRandom());
        }
        answersRand.randomRule.Reset();
        StartCoroutine(AnswerSound(-1, false));
    }

    /// <summary>
    /// With toAsk at 3, calls 1 to 3 ask a question and the fourth call ends the game.
    /// </summary>
    private void PutQuestion()
    {
        asked++;
        if (asked > toAsk)
        {
            Debug.Log("End Game Good");
            NextLevel = "cap2game3";
            die(1);
        }
        else
        {
            if (currentSound != null)
            {
                currentSound.Stop();
            }
            foreach (ObjectSequence answer in answers)
            {
                // Puts every answer back on the base sorting order and full brightness before the
                // next word.
                answer.GetCurrentSavedComponent<SpriteRenderer>().sortingOrder = 0;
                ShowObject(answer);
            }
            // The word plays only after the fade back has had time to finish.
            Invoke("PutAnswerSound", timeToShowAnswer);
        }
    }

    private IEnumerator AnswerSound(int index, bool replay = false)
    {
        currentIndex = index;
        // The intro uses clip 0; an answer showing child 2 uses clip 3.
        int clipIndex = (int)(index == -1 ? 0 : answers[index].CurrentChildIndex + 1);
        float clipDuration = answersFXClips[clipIndex].Length;
        currentSound = sManager.Play(answersFXClips[clipIndex]);
        if (replay)
        {
            if (skinSwap != null)
            {
                StopCoroutine(skinSwap);
            }
            skinSwap = StartCoroutine(ChangeSoundButtonSkin(clipDuration));
        }
        // Only the intro adds timeBetweenSounds to the wait.
        yield return new WaitForSeconds(clipDuration + (index == -1 ? timeBetweenSounds : 0));
        // The intro leads into the first question, and the first play of a word opens clicks; a
        // replay changes nothing here.
        if (index == -1)
        {
            PutQuestion();
        }
        else if(!replay)
        {
            canClick = true;
        }
    }

    /// <summary>
    /// Shows child 1 of the listen button for the clip's length, then shows child 0 again.
    /// </summary>
    private IEnumerator ChangeSoundButtonSkin(float duration)
    {
        listenButton.setCurrentChildIndex(1);
        yield return new WaitForSeconds(duration);
        listenButton.setCurrentChildIndex(0);
    }

    /// <summary>
    /// A fadeValue of 1 fades to opaque white; 0.5 fades to a 0.25 gray at half alpha, the dimmed
    /// look of wrong or unchosen answers.
    /// </summary>
    private void ShowObject(ObjectSequence answer, float fadeValue = 1)
    {
        SpriteRenderer answerSprite = answer.GetCurrentSavedComponent<SpriteRenderer>();
        float colorValue = fadeValue == 1 ? 1 : 0.25f;
        answerSprite.DOColor( new Color(colorValue,colorValue, colorValue, fadeValue), timeToShowAnswer).SetEase(Ease.Linear);
    }

    private void MoveObject(ObjectSequence answer)
    {   
        // Draws the chosen answer above the others while it grows.
        answer.GetCurrentSavedComponent<SpriteRenderer>().sortingOrder = 1;
        // Grows to 1.5 times and back, in two loops of timeToShowAnswer each, then calls
        // PutQuestion.
        answer.transform.DOScale(Vector3.one * 1.5f, timeToShowAnswer).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(PutQuestion);
    }

    private void PutAnswerSound()
    {
        // The drawn value is used as the position of the answer to ask.
        StartCoroutine(AnswerSound(answersRand.getRandom()));
    }
#endregion
#endregion
}
