/*
 * Lays random pictures on the answer slots, then plays a chain of voice clips: clip 0 as the
 * question, then one clip per slot as that slot fades in. Clicks open only after the last clip.
 * The slot whose shown child index equals correctIndexes grows and moves to the world origin while
 * the others shrink to zero and fade out, and the end of the good sound loads cap7game2. A wrong
 * slot shrinks to 0.66 and turns half transparent but stays clickable.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InteractivitateCap7Game1 : ComicBookGameScript
{
	public ObjectSequence[] answers;
	public AudioClip[] answersFX;
	public AudioClip goodFX;
	public AudioClip badFX;
    private Randomizer answersRand;

    /// <summary>
    /// A single child index; whichever slot currently shows this child is the right answer.
    /// </summary>
    public int correctIndexes;

	public float timeBetweenSounds;
    public float timeToShowAnswer;

    private SoundManager sManager;
    private SoundClip[] answersFXClips;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    bool canClick;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        answersFXClips = sManager.addSounds(answersFX, "VOICE").ToArray();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        answersRand = new Randomizer(answers, false);
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doAnswersClick;
        }

        PutQuestion();
    }

    private void doAnswersClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            int idx = (int)target.CurrentChildIndex;
            int currentObject = Array.IndexOf(answers, target);
            if (correctIndexes == idx)
            {
                canClick = false;
                // The level change waits for the good sound to finish, through SoundComplete.
                sManager.Play(goodFXClip).SoundComplete += GoodSoundComplete;
                Debug.Log("Good");
                ChangeObjectTransform(currentObject, 1.5f, true);

                foreach (ObjectSequence obj in answers)
                {
                    if (target != obj)
                    {
                        var otherIndex = Array.IndexOf(answers, obj);
                        ChangeObjectTransform(otherIndex, 0);
                        ShowObject(otherIndex, 0);
                    }
                }

            }
            else
            {
                // Skips the bad sound while it is still playing, so quick repeated wrong clicks
                // don't overlap it.
                if(!sManager.IsPlaying(badFXClip))
                {
                    sManager.Play(badFXClip);
                }

                Debug.Log("Bad");
                ChangeObjectTransform(currentObject, 0.66f);
                ShowObject(currentObject, 0.5f);
            }
        }
    }

	private void PutQuestion()
	{
        for (int i = 0; i < answers.Length; i++)
        {
            // Each slot gets a child index drawn from answersRand, which is built over the answers
            // array.
            answers[i].setCurrentChildIndex(answersRand.getRandom(false));
        }


        StartCoroutine(AnswerSound(-1));
    }

	private IEnumerator AnswerSound(int index)
	{
        // Clip 0 is the question; answer clips are shifted by one, so a slot showing child 2 plays
        // clip 3.
        uint clipIndex = (index == -1) ? 0 : answers[index].CurrentChildIndex + 1; //Index == -1 primeira pergunta
        float time = answersFXClips[clipIndex].Length;
        sManager.Play(answersFXClips[clipIndex]);

        if (index != -1)
        {
            ShowObject(index);
            // The pauses are dropped for the last slot: with 3 slots, index 2 waits only its clip
            // length before clicks open, while index -1 still gets timeBetweenSounds.
            yield return new WaitForSeconds((index + 1 < answers.Length) ? timeToShowAnswer : 0);
        }
        yield return new WaitForSeconds(time + ((index + 1 < answers.Length) ? timeBetweenSounds : 0));

        if (index + 1 < answers.Length)
        {
            // Each step starts the next one as a new coroutine instead of looping.
            StartCoroutine(AnswerSound(index + 1));
        }
        else
        {
            canClick = true;
        }
	}

    void ShowObject(int index, float fadeValue = 1)
    {
        // Fades the SpriteRenderer saved for the current child over timeToShowAnswer; 1 shows it,
        // 0 hides it, 0.5 marks a wrong answer.
        answers[index].GetCurrentSavedComponent<SpriteRenderer>().DOFade(fadeValue, timeToShowAnswer).SetEase(Ease.Linear);
    }

    void ChangeObjectTransform(int index, float scaleValue, bool move = false)
    {
        // Scales and moves the slot's root transform, so every child of that slot moves with it.
        answers[index].transform.DOScale(Vector3.one * scaleValue, timeToShowAnswer).SetEase(Ease.Linear);

        if (move)
        {
            answers[index].transform.DOMove(Vector3.zero, timeToShowAnswer).SetEase(Ease.Linear);
        }
    }

    private void GoodSoundComplete(AudibleSound sound)
    {
        NextLevel = "cap7game2";
        die(1);
    }
}
