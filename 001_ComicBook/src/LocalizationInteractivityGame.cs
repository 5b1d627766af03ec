/*
 * Runs a single-round localization pick game in which child 2 of each ObjectSequence is the right
 * answer. After the ask clip, PutQ places child 2 on one random sequence, fills the others with
 * random children, and scales in and voices each picture in turn before allowing clicks. A right
 * click hides all other sequences, tweens the winner to the origin and spawns stars there; when
 * they finish, the scene moves to the next level. A wrong click grays that picture out and
 * disables its collider.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using UnityEngine;

public class LocalizationInteractivityGame : ComicBookGameScript
{
    public AudioClip GoodFX;
    public AudioClip BadFX;
    /// <summary>
    /// Voice clip i belongs to child i, so clip 2 names the right answer.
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
        // Clicks stay closed until PutQ ends, whatever value the field holds in the inspector.
        canClick = false;

        // Draws span the first sequence's children, which the other sequences are expected to
        // mirror.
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
            // The test uses only the child index, so whichever sequence shows child 2 wins.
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

                // Cleared right after the tween starts, so no further click is handled during the
                // animation.
                canClick = false;
            }
            else
            {
                sManager.Play(badFXSound);
                target.GetComponent<BoxCollider2D>().enabled = false;
                // No fade follows, so the grayed picture stays visible but can't be clicked again.
                target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale>();

                Debug.Log("Bad!");
            }
        }
    }

    private void InteractivityCap1Game2_ParticleSystemDone(ParticleSystemEvent target)
    {
        NextLevel = "cap10game2";
        die(1);
    }

    private IEnumerator PutQ()
    {
        sManager.Play(AskSound);
        // Adds half a second of silence after the ask clip before the first picture appears.
        yield return new WaitForSeconds(AskSound.Clip.length + 0.5f);
        int goodIndex = Random.Range(0, ObjSequence.Length);
        ObjSequence[goodIndex].setCurrentChildIndex(2);
        // Records child 2 in the randomizer's rule before any distractor is drawn.
        ObjRandom.randomRule.addBlock((int)ObjSequence[goodIndex].CurrentChildIndex);

        for (int i = 0; i < ObjSequence.Length; i++)
        {
            ObjSequence[i].transform.DOScale(1f, 0.5f);
            if (i != goodIndex)
            {
                ObjSequence[i].setCurrentChildIndex(ObjRandom.getRandom());
            }
            yield return new WaitForSeconds(0.5f);
            // For the right slot this plays clip 2; otherwise it plays the clip for the index just
            // drawn.
            sManager.Play(Sounds[i == goodIndex ? (int)ObjSequence[goodIndex].CurrentChildIndex : ObjRandom.randomRule.getLastBlock()]);
            // The wait lasts as long as the clip just played before the next picture appears.
            yield return new WaitForSeconds(Sounds[ObjSequence[i].CurrentChildIndex].Clip.length);
        }

        // Reached only after every picture has been voiced.
        canClick = true;
    }

}
