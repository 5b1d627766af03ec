/*
 * Runs a two-choice round game: a question clip plays, then two ObjectSequence answers each show a
 * picture, one from the "good" half of their children and one from the "bad" half. A voice clip
 * for the good picture plays before clicks open. A correct click spawns stars, and when they
 * finish a fade screen covers the scene; its VISIBLE event starts the next round through PutQ,
 * which resets the answers first. Rounds repeat until the good randomizer has no numbers left,
 * then the scene moves to the next level. canClick gates every click; it is cleared by Awake and
 * by a correct click, and set only at the end of PutQ.
 */
using System.Collections;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Visual.FadeScreen;

public class AstronautInteractivityGame : ComicBookGameScript
{
    /// <summary>
    /// Voice clips are indexed by the child index of the good pictures; PutQ plays the one matching
    /// the good randomizer's last draw.
    /// </summary>
    public AudioClip[] Clips;
    public AudioClip qClip;
    public AudioClip goodFX;
    public AudioClip badFX;

    public ParticleSystemCleaner starsFX;

    /// <summary>
    /// All sequences are expected to share the child layout of Answers[0], whose length sets both
    /// random ranges and the good/bad cutoff.
    /// </summary>
    public ObjectSequence[] Answers;

    private Randomizer goodRandom,
        badRandom;

    /// <summary>
    /// The true initializer has no effect in play, because Awake sets it false before any click can
    /// arrive.
    /// </summary>
    public bool canClick = true;

    private Vector3[] StartPositions;
    private FadeScreen FSCreen;

    private SoundManager sManager;
    private SoundClip[] Sounds;
    private SoundClip qSound,
        goodFXClip,
        badFXClip;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Clips.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }

        qSound = sManager.addSound(qClip, "VOICE");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Splits the children into halves: with 6 children, the good range is built from 0 and
        // (6-1)/2 = 2 and the bad range from 6/2 = 3 and 5, which matches the <= 2 test in the
        // click handler.
        goodRandom = new Randomizer(0, (Answers[0].children.Length - 1) / 2);
        badRandom = new Randomizer(((Answers[0].children.Length)/2), Answers[0].children.Length-1);

        foreach (ObjectSequence objSeq in Answers)
        {
            objSeq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += CarnivalInteractivityGame_MouseEvent;
        }

        StartPositions = new Vector3[Answers.Length];
        for (int i = 0; i < StartPositions.Length; i++)
        {
            StartPositions[i] = Answers[i].transform.position;
            // Staggers the appear tween by half a second per answer.
            Answers[i].transform.DOScale(1f, 0.5f).SetDelay(i * 0.5f); ;
        }

        FSCreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        FSCreen.FadeEvent += FSCreen_FadeEvent;

        qSound.Play();

        // Holds the first voice clip until the question clip has played, while the pictures are
        // set immediately.
        StartCoroutine(PutQ(qSound.Clip.length));
    }

    private void Awake()
    {
        canClick = false;
    }

    private void FSCreen_FadeEvent(FadeScreen target, FadeState state)
    {
        if (state == FadeState.VISIBLE)
        {
            // Runs once the fade screen fully covers the scene, so the reset and the new pictures
            // happen out of view.
            StartCoroutine(PutQ(0.5f));
        }
    }

    private void CarnivalInteractivityGame_MouseEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.ON_CLICK && canClick)
        {
            // An answer is good when the shown child's sibling index is at or below the cutoff;
            // with 6 children, siblings 0, 1 and 2 are good.
            if (target.CurrentChild.transform.GetSiblingIndex() <= ((Answers[0].children.Length - 1) / 2))
            {
                sManager.StopAll();
                goodFXClip.Play();
                canClick = false;
                // Stars spawn at the picked answer, and their completion, not the sound, decides
                // what happens next.
                Instantiate(starsFX, target.transform.position, this.transform.rotation).ParticleSystemDone += CarnivalInteractivityGame_ParticleSystemDone;

                for (int i = 0; i < Answers.Length; i++)
                {
                    if (Answers[i] != target)
                        Answers[i].CurrentChild.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
                }

                // Moves the winner to the world origin after a 0.75 s pause, while the other
                // answers fade out.
                DOTween.To(() => target.transform.position, 
                           value => target.transform.position = value,Vector3.zero,0.5f).SetEase(Ease.InOutBack).SetDelay(0.75f);
            }else
            {
                sManager.StopAll();
                badFXClip.Play();
                // Disabling the collider stops a wrong answer from being clicked again this round;
                // ResetAll turns it back on.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();
                target.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).SetDelay(1f);
            }

        }
    }

    private void CarnivalInteractivityGame_ParticleSystemDone(ParticleSystemEvent target)
    {
        // The game ends only when every good index has been used; otherwise the fade-in-out fires
        // FSCreen_FadeEvent for the next round.
        if (!goodRandom.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GOOD!");
            NextLevel = "cap9game1";
            die(1);
        }
        else
        {
            FSCreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private IEnumerator PutQ(float delay)
    {
        ResetAll();
        // Only the first two answers can hold the good picture; any further answers get bad
        // pictures.
        int goodIndex = (Random.value < 0.5f ? 0 : 1);
        for (int i = 0; i < Answers.Length; i++)
        {
            if(i == goodIndex)
            {
                Answers[i].setCurrentChildIndex(goodRandom.getRandom());
            }else
            {
                Answers[i].setCurrentChildIndex(badRandom.getRandom());
            }
        }

        yield return new WaitForSeconds(delay);

        // getLastBlock returns the good index just drawn, so the voice names the good picture.
        sManager.Play(Sounds[goodRandom.randomRule.getLastBlock()]);

        yield return new WaitForSeconds(Sounds[goodRandom.randomRule.getLastBlock()].Clip.length);
        canClick = true;
    }

    private void ResetAll()
    {
        for (int i = 0; i < Answers.Length; i++)
        {
            // Undoes one round's effects: the position changed by the winning tween, the
            // grayscale, the alpha changed by DOFade (white restores alpha to 1) and the disabled
            // collider.
            Answers[i].transform.position = StartPositions[i];
            if (Answers[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>() != null)
                Destroy(Answers[i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());

            Answers[i].CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
            Answers[i].GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
