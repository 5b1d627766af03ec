/*
 * Runs a listen-and-choose game. PutQ plays the question clip and gives every answer slot a random
 * picture. NextQ then draws a target child index from answRandom and plays the voice clip with
 * that same index, so Clips must line up with the children of each ObjectSequence. Clicking the
 * slot that shows that child freezes it and spawns stars; when the particles finish, NextQ asks
 * again, or the game ends once answRandom has nothing left. A wrong click grays the slot and
 * disables its collider until the next question. canClick gates both answer clicks and the
 * relisten button.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class CastleRoomInteractivityGame : ComicBookGameScript
{
    /// <summary>
    /// Draws the target child index for each question; getLastBlock on its rule is read back as the
    /// current correct answer and as the index into Sounds.
    /// </summary>
    private Randomizer answRandom;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip qClip;
    public AudioClip[] Clips;
    public ParticleSystemCleaner starsFX;
    public ObjectSequence[] AnswersSequence;
    public GameObject relistenBtn;

    /// <summary>
    /// True for pressDelay seconds after a relisten press; Update uses it to show the pressed look
    /// of the button.
    /// </summary>
    private bool rellPressed;
    public bool canClick;

    /// <summary>
    /// Slots answered correctly, which clicks and the reset in NextQ both skip, so each slot can be
    /// solved only once.
    /// </summary>
    private List<ObjectSequence> CompletedQ = new List<ObjectSequence>();

    private SoundManager sManager;
    private SoundClip[] Sounds;
    private SoundClip qSoundClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        qSoundClip = sManager.addSound(qClip, "SFX");

        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Clips.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }

        answRandom = new Randomizer(AnswersSequence[0].children, false);

        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            // Pops the slots in one after another, 0.5 s apart, so slot 2 starts growing at 1
            // second.
            AnswersSequence[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetDelay(i * 0.5f);
        }

        relistenBtn.AddComponent<MouseEventSystem>().MouseEvent += Relisten;

        StartCoroutine(PutQ());
    }

    private void Relisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Replays the current prompt only if it is not already playing, so repeated presses
            // don't stack voices.
            if(!sManager.IsPlaying(Sounds[answRandom.randomRule.getLastBlock()]))
            {
                Sounds[answRandom.randomRule.getLastBlock()].Play();
            }

            rellPressed = true;
            pressDelay = 0.5f;
        }
    }

    private float pressDelay;
    void Update()
    {
        if(rellPressed)
        {
            pressDelay -= Time.deltaTime;
        }

        // pressDelay starts at 0, so the button shows child 0 (idle) until a press sets it to 0.5;
        // at 60 frames per second it reaches 0 after about 30 frames and the idle child returns.
        if(pressDelay <= 0)
        {
            rellPressed = false;

            relistenBtn.transform.GetChild(0).gameObject.SetActive(true);
            relistenBtn.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            relistenBtn.transform.GetChild(0).gameObject.SetActive(false);
            relistenBtn.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    private void ListenAndChooseInteractivityGame_MouseEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // A solved slot keeps its collider, so this check is what ignores further clicks on
            // it.
            if (CompletedQ.Contains(target))
            {
                return;
            }

            if (target.CurrentChildIndex == answRandom.randomRule.getLastBlock())
            {
                canClick = false;
                // Stops the pending EnableMouse, which would open clicks during the stars.
                StopAllCoroutines();
                CompletedQ.Add(target);
                target.CurrentChild.AddComponent<_2dxFX_AL_Frozen>();

                sManager.StopAll();
                sManager.Play(goodFXClip);

                // The stars instance reports back when its particles finish, and only then is the
                // next question asked or the game ended.
                GameObject.Instantiate(starsFX, target.transform.position, transform.rotation).ParticleSystemDone += ListenAndChooseInteractivityGame_ParticleSystemDone;
            }
            else
            {
                sManager.Play(badFXClip);

                // The wrong slot stays grayed and unclickable for the rest of this question; NextQ
                // undoes both.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();
            }
        }
    }

    void ListenAndChooseInteractivityGame_ParticleSystemDone(ParticleSystemEvent target)
    {
        // The game ends when answRandom has nothing left to draw.
        if (!answRandom.randomRule.hasNumbersLeft())
        {
            Debug.Log("End game good!");
            NextLevel = "";
            die(1);
        }
        else
        {
            NextQ();
        }
    }

    IEnumerator PutQ()
    {
        qSoundClip.Play();

        // A separate randomizer, so the layout draws don't consume the question draws held by
        // answRandom.
        Randomizer rand = new Randomizer(AnswersSequence[0].children, false);
        foreach (ObjectSequence item in AnswersSequence)
        {
            item.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ListenAndChooseInteractivityGame_MouseEvent;
            item.setCurrentChildIndex(rand.getRandom(false));
        }
        // Clicks open only after the whole question clip has played.
        yield return new WaitForSeconds(qClip.length);
        canClick = true;
        NextQ();
    }

    void NextQ()
    {
        // Clears the gray effect and re-enables colliders on unsolved slots only; solved slots
        // keep their frozen look.
        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            if (!CompletedQ.Contains(AnswersSequence[i]))
            {
                if (AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>() != null)
                {
                    Destroy(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
                }
                AnswersSequence[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }
        // The drawn value is read back through getLastBlock, both below and in the click handler.
        answRandom.getRandom(false);
        Sounds[answRandom.randomRule.getLastBlock()].Play();
        // canClick is set again once the prompt clip's length has elapsed.
        StartCoroutine(EnableMouse(Sounds[answRandom.randomRule.getLastBlock()].Clip.length));
    }

    IEnumerator EnableMouse(float delay)
    {
        yield return new WaitForSeconds(delay);
        canClick = true;
    }
}
