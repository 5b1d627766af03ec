/*
 * Runs a one-round pick game in which child 2 of each ObjectSequence is the correct picture. PutQ
 * plays the ask clip, puts child 2 on one random sequence and random other children on the rest,
 * then scales in and voices each picture in turn before opening clicks. A correct click hides the
 * other sequences and tweens the winner to the origin, where stars spawn once it arrives; when the
 * stars end, the next level loads. A wrong click grays out and disables that sequence.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;

public class InteractivityCap1Game2 : ComicBookGameScript
{
    public AudioClip GoodFX;
    public AudioClip BadFX;
    /// <summary>
    /// Indexed by child index, so clip 2 is the voice for the correct picture.
    /// </summary>
    public AudioClip[] Clips;
    public AudioClip AskClip;

    public ParticleSystemCleaner starsFX;

    public ObjectSequence[] ObjSequence;

    public bool canClick = true;

    private Randomizer ObjRandom;

    private SoundManager sManager;
    private SoundClip[] Sounds;
    private SoundClip AskSound,
        goodFXSound,
        badFXSound;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }
        AskSound = sManager.addSound(AskClip, "VOICE");
        goodFXSound = sManager.addSound(GoodFX, "SFX");
        badFXSound = sManager.addSound(BadFX, "SFX");
        // Overrides the true initializer so that no click is accepted before PutQ finishes.
        canClick = false;

        // Random draws cover the children of the first sequence, and all sequences are expected to
        // share that layout.
        ObjRandom = new Randomizer(ObjSequence[0].children);

        foreach (ObjectSequence objSeq in ObjSequence)
        {
            objSeq.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += InteractivityCap1Game2_MouseEvent;
        }

        StartCoroutine(PutQ());
    }

    private void InteractivityCap1Game2_MouseEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.ON_CLICK && canClick)
        {
            sManager.StopAll();
            // Any sequence showing child 2 counts as correct.
            if (target.CurrentChildIndex == 2)
            {
                sManager.Play(goodFXSound);
                for (int i = 0; i < ObjSequence.Length; i++)
                {
                    if (ObjSequence[i] != target)
                        ObjSequence[i].gameObject.SetActive(false);
                }

                DOTween.To(() => target.transform.position,
                           value => target.transform.position = value, Vector3.zero, 0.5f).SetEase(Ease.InOutBack).OnComplete(
                    () => {
                        Instantiate(starsFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += InteractivityCap1Game2_ParticleSystemDone;

                        Debug.Log("END GOOD!");
                    });

                // Set immediately, because the tween and stars run asynchronously and no further
                // click may be handled meanwhile.
                canClick = false;
            }
            else
            {
                sManager.Play(badFXSound);
                // Disabling the collider means this picture can't be picked again.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();

                Debug.Log("Bad!");
            }
        }
    }

    private void InteractivityCap1Game2_ParticleSystemDone(ParticleSystemEvent target)
    {
        NextLevel = "cap1game3";
        die(1);
    }

    private IEnumerator PutQ()
    {
        sManager.Play(AskSound);
        yield return new WaitForSeconds(AskSound.Clip.length + 0.5f);
        // Chosen uniformly over all sequences, so the correct picture can be in any position.
        int goodIndex = Random.Range(0, ObjSequence.Length);
        ObjSequence[goodIndex].setCurrentChildIndex(2);
        // Marks child 2 in the randomizer's rule before any distractor is drawn.
        ObjRandom.randomRule.addBlock((int)ObjSequence[goodIndex].CurrentChildIndex);

        for (int i = 0; i < ObjSequence.Length; i++)
        {
            ObjSequence[i].transform.DOScale(1f, 0.5f);
            if (i != goodIndex)
            {
                ObjSequence[i].setCurrentChildIndex(ObjRandom.getRandom());
            }
            yield return new WaitForSeconds(0.5f);
            // The good slot voices child 2; every other slot voices the index just drawn for it.
            sManager.Play(Sounds[i == goodIndex ? (int)ObjSequence[goodIndex].CurrentChildIndex : ObjRandom.randomRule.getLastBlock()]);
            // Each picture waits for its own clip before the next one appears.
            yield return new WaitForSeconds(Sounds[(int)ObjSequence[i].CurrentChildIndex].Clip.length);
        }

        // Clicks open only after the last picture's clip has played.
        canClick = true;
    }

}
