/*
 * Runs toAsk rounds of a two-slot choice. PutQuestion counts the round in asked and gives each
 * slot one of the two child indices set aside for that round. The first round plays the question
 * clip while the pictures fade in; later rounds only fade them in. A click on a child listed in
 * correctIndexes enlarges it and moves it to the world origin; when that move ends, AnswerSound
 * plays the pair's clip, fades both slots out and calls PutQuestion again. Once asked passes
 * toAsk, the game ends.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using EduUtils.Events;
using EduUtils.Sound;

public class InteractivitateCap7Game2 : ComicBookGameScript
{
    public ObjectSequence[] answers;
    public AudioClip[] answersFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    private Randomizer answersRand;

    public float timeBetweenSounds;
    public float timeToShowAnswer;

    private SoundManager sManager;
    private SoundClip[] answersFXClips;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    [ReadOnly]
    public int asked;
    public int toAsk;

    bool canClick;

    /// <summary>
    /// Child indices that count as correct; several can be listed, one per round.
    /// </summary>
    public int[] correctIndexes;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        answersFXClips = sManager.addSounds(answersFX, "VOICE").ToArray();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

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
            if (Array.Exists(correctIndexes, item => item == idx))
            {
                canClick = false;
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                ChangeObjectTransform(currentObject, 1.5f, true);
                // Treats the other slot as index 1 or 0, so this handler assumes exactly two
                // slots.
                ChangeObjectTransform((currentObject == 0) ? 1 : 0, 0.66f);
                ShowObject((currentObject == 0) ? 1 : 0, 0);
            }
            else
            {
                // Skips the bad sound while it is still playing, so rapid wrong clicks don't
                // overlap it.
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
        ++asked;

        // With toAsk 3, the fourth call ends the game before any new pictures are set.
        if (asked > toAsk)
        {
            Debug.Log("End Game Good");
            NextLevel = "";
            die(1);
        }
        else
        {
            // Round n draws from bounds 2(n-1) and 2(n-1)+1; for round 2 the bounds passed are 2
            // and 3.
            answersRand = new Randomizer((asked - 1) * 2, (asked - 1) * 2 + 1, false);
            for (int i = 0; i < answers.Length; i++)
            {
                answers[i].setCurrentChildIndex(answersRand.getRandom(false));
            }

            if (asked == 1)
            {
                StartCoroutine(AnswerSound(-1, false));
            }
            else
            {
                StartCoroutine(LoadImages());
            }
        }
    }

    /// <summary>
    /// Waits for the previous fade-out to settle, fades both slots in, then opens clicks once that
    /// fade has had its time.
    /// </summary>
    IEnumerator LoadImages()
    {
        yield return new WaitForSeconds(timeToShowAnswer);
        foreach (ObjectSequence obj in answers)
        {
            ShowObject(Array.IndexOf(answers, obj));
        }
        yield return new WaitForSeconds(timeToShowAnswer);
        canClick = true;
    }

    IEnumerator AnswerSound(int index, bool nextLevel, float fadeValue = 1)
    {
        // Integer division maps both children of a round to one clip: child 4 or 5 gives clip 3,
        // and clip 0 is the question.
        uint clipIndex = (index == -1) ? 0 : answers[index].CurrentChildIndex / 2 + 1;//Index == -1 primeira pergunta
        float time = answersFXClips[clipIndex].Length;
        sManager.Play(answersFXClips[clipIndex]);

        if (!nextLevel)
        {
            foreach (ObjectSequence obj in answers)
            {
                ShowObject(Array.IndexOf(answers, obj));
            }
        }

        // For index -1 the extra pause is always added; for a slot index it is added only if
        // another slot follows it.
        yield return new WaitForSeconds(time + ((index + 1 < answers.Length) ? timeBetweenSounds : 0));

        if (nextLevel)
        {
            foreach (ObjectSequence obj in answers)
            {
                ShowObject(Array.IndexOf(answers, obj), 0);
            }
        }
        yield return new WaitForSeconds(timeToShowAnswer / 2.0f);

        if (nextLevel)
        {
            // Invoked by name, so renaming PutQuestion would silently stop the move to the next
            // round.
            Invoke("PutQuestion", timeToShowAnswer);
        }
        else
        {
            canClick = true;
        }
    }

    void ShowObject(int index, float fadeValue = 1)
    {
        answers[index].GetCurrentSavedComponent<SpriteRenderer>().DOFade(fadeValue, timeToShowAnswer).SetEase(Ease.Linear);
    }

    void ChangeObjectTransform(int index, float scaleValue, bool move = false)
    {
        // Tweens the shown child, not the slot root, so only this round's picture is scaled and
        // moved.
        answers[index].CurrentChild.transform.DOScale(Vector3.one * scaleValue, timeToShowAnswer).SetEase(Ease.Linear);

        if (move)
        {
            // The reveal clip starts only when the move tween completes, which is what drives the
            // game into the next round.
            answers[index].CurrentChild.transform.DOMove(Vector3.zero, timeToShowAnswer).SetEase(Ease.Linear).OnComplete(() => {
                StartCoroutine(AnswerSound(index,true,0));
            });
        }
    }
}
