/*
 * Runs a single-question choice game. Each answer sequence gets a random picture, then AnswerSound
 * plays an intro clip and each answer's clip in turn, fading each picture in, before clicks open.
 * A click is correct when the shown child index is listed in correctIndexes. The winner grows and
 * moves to the origin, the other answer shrinks and fades out, and the level ends when the good
 * sound completes. Wrong picks shrink and half-fade but leave clicks open.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractivitateCap2Game1 : ComicBookGameScript
{
    public ObjectSequence[] answers;

    /// <summary>
    /// Index 0 is the intro clip; index k+1 is the clip for child k.
    /// </summary>
    public AudioClip[] answersFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    public int[] correctIndexes;

    public float timeBetweenSounds, timeToShowAnswer;

    private Randomizer answersRand;

    private SoundManager sManager;
    private SoundClip[] answersFXClips;

    private SoundClip goodFXClip,
        badFXClip;

    private bool canClick = false;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

		answersFXClips = sManager.addSounds(answersFX, "VOICE").ToArray();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");

        // Built from the answers array; its draws are used as child indexes for the answers.
        answersRand = new Randomizer(answers);

        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doAnswersClick;
        }

        PutQuestion();
    }

	private void doAnswersClick(ObjectSequence target, MouseEventType type)
	{
        if (type == MouseEventType.ON_CLICK && canClick)
        {
            int targetIndex = (int)target.CurrentChildIndex;
            int targetObjIndex = Array.IndexOf(answers, target);
            if (Array.Exists(correctIndexes, item => item == targetIndex))
            {
                canClick = false;

                //GOOD ANSWER
                sManager.Play(goodFXClip).SoundComplete += GoodSoundComplete;
                Debug.Log("Good");

                //ChangingObjToAnsw
                ChangeObjectTransform(targetObjIndex, 1.5f, true);
                // This expects two answers: the other one is 1 when the target is 0, and 0
                // otherwise.
                ChangeObjectTransform(targetObjIndex == 0 ? 1 : 0, 0.66f);

                ShowObject(targetObjIndex == 0 ? 1 : 0, 0f);

            }
            else
            {
                //WRONG ANSWER
                if (!sManager.IsPlaying(badFXClip))
                    sManager.Play(badFXClip);
                Debug.Log("Bad");

                //ChangingObjToAnsw
                ChangeObjectTransform(targetObjIndex, 0.66f);
                // Shrunk and half-faded, the wrong answer stays clickable; another click repeats
                // the bad sound unless it is still playing.
                ShowObject(targetObjIndex, 0.5f);
            }
        }
	}

    private void PutQuestion()
    {
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].setCurrentChildIndex(answersRand.getRandom());
        }

        // Passing -1 starts the chain with the intro clip and no picture.
        StartCoroutine(AnswerSound(-1));
    }

    IEnumerator AnswerSound(int index)
    {
        // Example: an answer showing child 2 plays answersFX[3], while -1 plays answersFX[0].
        int clipIndex = (index == -1 ? 0 : (int)answers[index].CurrentChildIndex + 1);
        float duration = answersFXClips[clipIndex].Length;
        sManager.Play(answersFXClips[clipIndex]);
        if (index != -1)
        {
            ShowObject(index);
            // The last answer skips both extra waits, so clicks open as soon as its clip ends.
            yield return new WaitForSeconds(index + 1 >= answers.Length ? 0 : timeToShowAnswer);
        }
        yield return new WaitForSeconds(duration + (index + 1 >= answers.Length ? 0 : timeBetweenSounds));

        if (index + 1 >= answers.Length)
        {
            canClick = true;
        }else
        {
            // Each step starts the next one as a new coroutine, so the clips play strictly one
            // after another.
            StartCoroutine(AnswerSound(index + 1));
        }
    }

    private void ShowObject(int index, float fadeValue = 1)
    {
        // The default fade value of 1 makes the picture fully opaque over timeToShowAnswer.
        answers[index].GetCurrentSavedComponent<SpriteRenderer>().DOFade(fadeValue, timeToShowAnswer).SetEase(Ease.Linear);
    }

    private void ChangeObjectTransform(int index, float scaleValue, bool move = false)
    {
        answers[index].transform.DOScale(Vector3.one * scaleValue, timeToShowAnswer).SetEase(Ease.Linear);
        if (move)
            answers[index].transform.DOMove(Vector3.zero, timeToShowAnswer).SetEase(Ease.Linear);
    }

    private void GoodSoundComplete(AudibleSound sound)
    {
        NextLevel = "cap2game2";
        die(1);
    }
}
