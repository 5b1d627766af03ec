/*
 * Runs a listen-and-choose game. Each answer sequence shows a distinct random picture, and in each
 * round a voice clip names one target child drawn from answRandom. Clicking the sequence that
 * shows that child freezes it, adds it to CompletedQ and plays stars; when the stars end, the next
 * round starts or, once answRandom is exhausted, the next level loads. Wrong picks gray out until
 * the next round resets them. A relisten button replays the current voice and, through Update,
 * shows a pressed look for half a second.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ListenAndChooseInteractivityGame : ComicBookGameScript
{
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip qClip;
    public AudioClip[] Clips;

    public ParticleSystemCleaner starsFX;

    public ObjectSequence[] AnswersSequence;

    public GameObject relistenBtn;

    /// <summary>
    /// Holds the sequences already solved; clicks on them are ignored and NextQ leaves their look
    /// unchanged.
    /// </summary>
    List<ObjectSequence> CompletedQ = new List<ObjectSequence>();

    public bool canClick = false;

    private Randomizer answRandom;

    private bool rellPressed = false;
    private SoundManager sManager;
    private SoundClip[] Sounds;

    private SoundClip qSoundClip, goodFXClip, badFXClip;

    /// <summary>
    /// Seconds left on the pressed look; it starts at 0, so the button begins in its idle state.
    /// </summary>
    private float pressDelay;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        // Played before clicks are wired up; its length sets the wait in PutQ.
        qSoundClip = sManager.addSound(qClip, "SFX");

        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Clips.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }

        // Its last draw is the current target child, and rounds continue until it has no numbers
        // left.
        answRandom = new Randomizer(AnswersSequence[0].children);

        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            AnswersSequence[i].transform.DOScale(1f, 0.5f).SetEase( Ease.OutBack).SetDelay(i * 0.5f); ;
        }

        relistenBtn.AddComponent<MouseEventSystem>().MouseEvent += Relisten;

        StartCoroutine(PutQ());
    }

    private void Relisten(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.ON_CLICK && canClick)
        {
            // The target voice is not restarted while it is still playing.
            if (!sManager.IsPlaying(Sounds[answRandom.randomRule.getLastBlock()]))
                Sounds[answRandom.randomRule.getLastBlock()].Play();

            rellPressed = true;
            pressDelay = 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (rellPressed)
        {
            // The timer counts down only while pressed; once it reaches 0, the flag clears and the
            // countdown stops.
            pressDelay -= Time.deltaTime;
        }

        if(pressDelay <= 0)
        {
            rellPressed = false;
            // Child 0 is the idle look and child 1 the pressed look; for example, 0.5 s after a
            // press, child 0 is shown again.
            relistenBtn.transform.GetChild(0).gameObject.SetActive(true);
            relistenBtn.transform.GetChild(1).gameObject.SetActive(false);
        }else
        {
            relistenBtn.transform.GetChild(0).gameObject.SetActive(false);
            relistenBtn.transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    private void ListenAndChooseInteractivityGame_MouseEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.ON_CLICK && canClick)
        {
            if (CompletedQ.Contains(target))
                return;
            
            // The pick is correct when the shown child equals the target that NextQ drew last.
            if (target.CurrentChildIndex == answRandom.randomRule.getLastBlock())
            {
                canClick = false;
                // Stops the pending EnableMouse, which would open clicks during the stars.
                StopAllCoroutines();
                CompletedQ.Add(target);

                // The frozen effect marks solved pictures, and NextQ never removes it because it
                // skips completed sequences.
                target.CurrentChild.AddComponent<_2dxFX_AL_Frozen>();
                sManager.StopAll();
                sManager.Play(goodFXClip);
                Instantiate(starsFX, target.transform.position, this.transform.rotation).ParticleSystemDone += ListenAndChooseInteractivityGame_ParticleSystemDone;
            }else
            {
                sManager.Play(badFXClip);
                // A wrong pick stays disabled only until NextQ restores every uncompleted
                // sequence.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();
            }
        }
    }

    private void ListenAndChooseInteractivityGame_ParticleSystemDone(ParticleSystemEvent target)
    {
        if (!answRandom.randomRule.hasNumbersLeft())
        {
            Debug.Log("End game good!");
            NextLevel = "cap5game2";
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

        // Uses a separate randomizer for the layout, so the target draws in answRandom are left
        // untouched.
        Randomizer Rs = new Randomizer(AnswersSequence[0].children);
        foreach (ObjectSequence objSeq in AnswersSequence)
        {
            // Handlers are attached here rather than in Start; PutQ runs once, so each sequence
            // gets a single handler.
            objSeq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += ListenAndChooseInteractivityGame_MouseEvent;
            objSeq.setCurrentChildIndex(Rs.getRandom());
        }
        yield return new WaitForSeconds(qClip.length);

        canClick = true;
        // canClick is already true at this point, so the first target can be picked while its clip
        // is playing.
        NextQ();
    }

    private void NextQ()
    {
        for (int i = 0; i < AnswersSequence.Length; i++)
        {
            if (!CompletedQ.Contains(AnswersSequence[i]))
            {
                if(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>() != null)
                {
                    Destroy(AnswersSequence[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
                }
                AnswersSequence[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // Draws the next target, which getLastBlock then returns.
        answRandom.getRandom();
        Sounds[answRandom.randomRule.getLastBlock()].Play();

        // Reopens clicks after the target clip ends, since a correct click closed them.
        StartCoroutine(EnableMouse(Sounds[answRandom.randomRule.getLastBlock()].Clip.length));
    }

    private IEnumerator EnableMouse(float delay)
    {
        yield return new WaitForSeconds(delay);
        canClick = true;
    }
}
