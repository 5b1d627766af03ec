/*
 * Runs a listen-and-choose round in which each answer is paired with the time machine at the same
 * array position. Start registers the sounds, bounces the answers in and starts PutQ, which plays
 * the question, deals a child to each answer and, one second after the question clip, hands over
 * to NextQ. NextQ draws the next target with answRandom and plays its clip. A correct click
 * freezes the answer, shows and freezes its time machine, and plays stars whose end either
 * finishes the game or calls NextQ again. A wrong click grays out both the answer and its machine
 * until the next round.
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
/// The listen and choose interactivity game with time machines
/// </summary>
public class TimeMachineInteractivityGame : ComicBookGameScript
{
#region Const

#region Serialize Field

    #region Coupling
    /// <summary>
    /// The good FX.
    /// Coupled in the scene
    /// </summary>
    public AudioClip goodFX;

    /// <summary>
    /// The bad FX.
    /// Coupled in the scene
    /// </summary>
    public AudioClip badFX;

    /// <summary>
    /// The question clip.
    /// Coupled in the scene
    /// </summary>
    public AudioClip qClip;

    /// <summary>
    /// The clips.
    /// Coupled in the scene
    /// </summary>
    public AudioClip[] Clips;

    /// <summary>
    /// The stars FX.
    /// Coupled in the scene
    /// </summary>
    public ParticleSystemCleaner starsFX;

    /// <summary>
    /// The answers sequence.
    /// Coupled in the scene
    /// </summary>
    public ObjectSequence[] AnswersSequence;

    /// <summary>
    /// The time machines.
    /// Coupled in the scene
    /// </summary>
    public Transform[] TimeMachines;

    /// <summary>
    /// The rellisten btn.
    /// </summary>
    public GameObject relistenBtn;
    #endregion
    /// <summary>
    /// Gates answer and relisten clicks; it is opened after the question and by EnableMouse, and
    /// closed on each correct answer.
    /// </summary>
    public bool canClick = false;
    #endregion

#region Private Field
    /// <summary>
    /// The answers randomizer
    /// </summary>
    private Randomizer answRandom;
    /// <summary>
    /// Set by Relisten; while it is true, Update counts pressDelay down so the relisten button
    /// keeps its pressed look.
    /// </summary>
    private bool rellPressed;

    /// <summary>
    /// The sound manager
    /// </summary>
    private SoundManager sManager;

    /// <summary>
    /// The sounds array
    /// </summary>
    private SoundClip[] Sounds;

    private SoundClip qSoundClip;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    /// <summary>
    /// Seconds of pressed look left; Relisten sets it to 0.5 and Update counts it down.
    /// </summary>
    float pressDelay = 0;
    /// <summary>
    /// Solved answers, skipped by clicks and by the reset in NextQ.
    /// </summary>
    private List<ObjectSequence> CompletedQ = new List<ObjectSequence>();
#endregion
#endregion
#region Methods
#region Unity Methods   
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, SoundCategory.SFX);
        badFXClip = sManager.addSound(badFX, SoundCategory.SFX);
        qSoundClip = sManager.addSound(qClip, SoundCategory.SFX);

        // Sounds[i] is the clip for child index i, so Clips must follow the children's order.
        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Clips.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], SoundCategory.VOICE);
        }

        // Targets are drawn over the first answer's children, so each answer is expected to hold
        // the same children in the same order.
        answRandom = new Randomizer(AnswersSequence[0].children);

        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            // The answers bounce in one after another, 0.5 s apart.
            AnswersSequence[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce).SetDelay(i * 0.5f);
        }

        relistenBtn.AddComponent<MouseEventSystem>().MouseEvent += Relisten;

        StartCoroutine(PutQ());
    }

    /// <summary>
    /// Replays the current target unless it is already playing; either way, the button shows its
    /// pressed look for 0.5 s.
    /// </summary>
    private void Relisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (!sManager.IsPlaying(Sounds[answRandom.randomRule.getLastBlock()]))
                Sounds[answRandom.randomRule.getLastBlock()].Play();
            rellPressed = true;
            pressDelay = 0.5f;
        }
    }

    /// <summary>
    /// Child 1 of the relisten button shows while pressDelay is above zero, and child 0 otherwise;
    /// 0.5 s is about 30 frames at 60 frames a second.
    /// </summary>
    private void Update()
    {
        if (rellPressed)
        {
            pressDelay -= Time.deltaTime;
        }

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
    #endregion

    #region Class Methods

    /// <summary>
    /// An answer is correct when its shown child index matches the target index that answRandom
    /// last drew.
    /// </summary>
    private void ListenAndChooseInteractivityGame_MouseEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown && canClick)
        {
            if (CompletedQ.Contains(target))
                return;

            if (target.CurrentChildIndex == answRandom.randomRule.getLastBlock())
            {
                canClick = false;
                // Stops the pending EnableMouse, which would open clicks during the stars.
                StopAllCoroutines();
                CompletedQ.Add(target);
                target.CurrentChild.AddComponent<_2dxFX_AL_Frozen>();
                // TimeMachines must be as long as AnswersSequence and in the same order, since the
                // answer's position picks its machine.
                TimeMachines[System.Array.IndexOf(AnswersSequence,target)].gameObject.SetActive(true);
                TimeMachines[System.Array.IndexOf(AnswersSequence, target)].gameObject.AddComponent<_2dxFX_AL_Frozen>();
                
                // Cuts off any voice clip so the good sound plays alone.
                sManager.StopAll();
                sManager.Play(goodFXClip);
                // The stars' ParticleSystemDone event decides whether the game ends or moves on.
                Instantiate(starsFX, target.transform.position, transform.rotation).ParticleSystemDone += ListenAndChooseInteractivityGame_ParticleSystemDone;
            }
            else
            {
                sManager.Play(badFXClip);
                // The wrong answer stops taking clicks until NextQ re-enables it.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();
                // The machine turns gray together with its answer.
                TimeMachines[System.Array.IndexOf(AnswersSequence, target)].gameObject.AddComponent<_2dxFX_AL_GrayScale>();
            }
        }
    }

    /// <summary>
    /// Ends with NextLevel set to cap3game3 once answRandom has no numbers left; otherwise starts
    /// the next round.
    /// </summary>
    private void ListenAndChooseInteractivityGame_ParticleSystemDone(ParticleSystemEvent target)
    {
        if (answRandom.randomRule.hasNumbersLeft() == false)
        {
            Debug.Log("End game good!");
            NextLevel = "cap3game3";
            die(1);
        }
        else
        {
            NextQ();
        }
    }

    private IEnumerator PutQ()
    {
        qSoundClip.Play();

        // A separate randomizer deals the shown children, apart from answRandom, which picks the
        // targets.
        Randomizer rand = new Randomizer(AnswersSequence[0].children);

        foreach (ObjectSequence answ in AnswersSequence)
        {
            answ.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ListenAndChooseInteractivityGame_MouseEvent;
            answ.setCurrentChildIndex(rand.getRandom());
        }

        yield return new WaitForSeconds(qClip.length);
        // Adds one more second of pause after the question before clicks open and the first target
        // plays.
        yield return new WaitForSeconds(1);
        canClick = true;

        NextQ();
    }

    /// <summary>
    /// Readies a round: unsolved answers lose the gray and get their colliders back, then a new
    /// target is drawn and played.
    /// </summary>
    void NextQ()
    {
        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            if (!CompletedQ.Contains(AnswersSequence[i]))
            {
                // A machine's gray is removed only when its answer was grayed, because a wrong
                // click adds both together.
                if (AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>() != null)
                {
                    Destroy(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
                    Destroy(TimeMachines[i].GetComponent<_2dxFX_AL_GrayScale>());
                }
                AnswersSequence[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // The returned value is discarded; the target index is read back through
        // randomRule.getLastBlock().
        answRandom.getRandom();
        Sounds[answRandom.randomRule.getLastBlock()].Play();
        StartCoroutine(EnableMouse(Sounds[answRandom.randomRule.getLastBlock()].Clip.length));
        // Two waits run, one for the clip's length and one for a second, so clicks open after
        // whichever is shorter.
        StartCoroutine(EnableMouse(1));
    }

    IEnumerator EnableMouse(float delay)
    {
        yield return new WaitForSeconds(delay);
        canClick = true;
    }
    #endregion
#endregion
}
