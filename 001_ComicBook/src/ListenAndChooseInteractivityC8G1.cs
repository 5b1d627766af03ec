/*
 * Runs a listen-and-choose game in which every question rebuilds the board. NextQ draws a target
 * child index from answRandom, places it in a random slot, fills the other slots from a second
 * randomizer and plays the matching voice clip. A correct click freezes the picture and plays
 * stars. When the particles finish, the game either loads cap8game2, once answRandom has nothing
 * left, or runs FScreen's fade, whose INVISIBLE event calls NextQ. A wrong click grays that slot
 * and disables its collider until ResetAnswers runs. canClick gates answer clicks and the relisten
 * button, which Update shows pressed for half a second.
 */
using DG.Tweening;
using EduUtils.Common.Logging;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using System.Collections;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class ListenAndChooseInteractivityC8G1 : ComicBookGameScript
{
    /// <summary>
    /// Draws the target per question; getLastBlock on its rule gives the current answer and the
    /// index into Sounds, so Clips must follow the children order.
    /// </summary>
    private Randomizer answRandom;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip qClip;
    public AudioClip[] Clips;
    public ParticleSystemCleaner starsFX;

    public ObjectSequence[] AnswersSequence;

    public GameObject relistenBtn;

    private bool rellPressed;
    public bool canClick;

    private FadeScreen FScreen;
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

        // Starts invisible; FScreen_FadeEvent is the path back into NextQ after a correct answer.
        FScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        FScreen.FadeEvent += FScreen_FadeEvent;

        for (int i = 0; i < Clips.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }

        answRandom = new Randomizer(AnswersSequence[0].children, false);

        relistenBtn.AddComponent<MouseEventSystem>().MouseEvent += Relisten;

        StartCoroutine(PutQ());
    }

    private void FScreen_FadeEvent(FadeScreen target, FadeState state)
    {
        // Only the INVISIBLE state starts the next question; other fade states are ignored.
        if(state == FadeState.INVISIBLE)
        {
            NextQ();
        }
    }

    private void Relisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // Replays the prompt only if it is not already playing, so repeated presses don't
            // stack voices.
            if (!sManager.IsPlaying(Sounds[answRandom.randomRule.getLastBlock()]))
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
        if (rellPressed)
        {
            pressDelay -= Time.deltaTime;
        }

        // Child 0 is the idle look and child 1 the pressed look, shown for the 0.5 s that Relisten
        // sets.
        if (pressDelay <= 0)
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
            // No solved-slot list here: ResetAnswers rebuilds every slot each question, and
            // canClick stays false until the next prompt ends.
            if (target.CurrentChildIndex == answRandom.randomRule.getLastBlock())
            {
                canClick = false;
                // Stops the pending EnableMouse, which would open clicks during the stars.
                StopAllCoroutines();

                target.CurrentChild.AddComponent<_2dxFX_AL_Frozen>();

                sManager.StopAll();
                sManager.Play(goodFXClip);

                // The stars instance reports back when its particles finish, and only then does
                // the game continue or end.
                GameObject.Instantiate(starsFX, target.transform.position, transform.rotation).ParticleSystemDone += ListenAndChooseInteractivityGame_ParticleSystemDone;
            }
            else
            {
                sManager.Play(badFXClip);

                // The wrong slot stays gray and unclickable only until ResetAnswers runs at the
                // next question.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();
            }
        }
    }

    void ListenAndChooseInteractivityGame_ParticleSystemDone(ParticleSystemEvent target)
    {
        if (!answRandom.randomRule.hasNumbersLeft())
        {
            Debug.Log("End game good!");
            NextLevel = "cap8game2";
            die(1);
        }
        else
        {
            // NextQ is not called here; it runs from FScreen_FadeEvent when the fade reports
            // INVISIBLE.
            FScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    IEnumerator PutQ()
    {
        qSoundClip.Play();

        // Only click handlers are attached here, once; pictures are placed by NextQ on every
        // question.
        foreach (ObjectSequence item in AnswersSequence)
        {
            item.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ListenAndChooseInteractivityGame_MouseEvent;
        }
        yield return new WaitForSeconds(qClip.length);
        canClick = true;
        NextQ();
    }

    void NextQ()
    {
        // Clears effects from the previous question and scales slots to zero so they can pop in
        // again.
        ResetAnswers();

        int index = answRandom.getRandom(false);

        // randImage picks distractor pictures and AnswerRand picks which slot holds the target;
        // both are new for each question.
        Randomizer randImage = new Randomizer(AnswersSequence[0].children, false);
        Randomizer AnswerRand = new Randomizer(AnswersSequence, false);

        AnswerRand.getRandom(false);
        // Registers the target index as a block in randImage before any distractor is drawn from
        // it.
        randImage.randomRule.addBlock(index);

        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            // Example: with 3 slots and AnswerRand drawing 1, slot 1 shows the target and slots 0
            // and 2 take draws from randImage.
            if (i == AnswerRand.randomRule.getLastBlock())
            {
                AnswersSequence[i].setCurrentChildIndex(index);
            }
            else
            {
                AnswersSequence[i].setCurrentChildIndex(randImage.getRandom(false));
            }
            // Staggered pop-in 0.15 s apart, so slot 2 starts growing at 0.3 s.
            AnswersSequence[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetDelay(i * 0.15f);
        }
        Sounds[answRandom.randomRule.getLastBlock()].Play();
        // Clicks reopen once the prompt clip's length has elapsed.
        StartCoroutine(EnableMouse(Sounds[answRandom.randomRule.getLastBlock()].Clip.length));
    }

    void ResetAnswers()
    {
        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            // The zero scale set here is what the tween in NextQ grows from.
            AnswersSequence[i].transform.localScale = Vector3.zero;

            if (AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>() != null)
            {
                Destroy(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
            }

            // The frozen effect must go too, since the solved slot is reused for the next
            // question.
            if (AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_Frozen>() != null)
            {
                Destroy(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_Frozen>());
            }

            AnswersSequence[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    IEnumerator EnableMouse(float delay)
    {
        yield return new WaitForSeconds(delay);

        canClick = true;
    }
}
