/*
 * Runs a listen-and-find game over a fixed set of objects. After the question clip, each step
 * draws one object at random, voices its clip and waits for a click on that object. A right click
 * freezes the object, marks it completed and plays stars; when the stars finish, the next step is
 * drawn, until the Randomizer reports no numbers left. A wrong click greys and disables that
 * object for the current step, because NextQ restores every object not yet completed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Xml.Serialization;
using System.Linq;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.GameUtil;

public class MeryatumFamilyTree : ComicBookGameScript {

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip qClip;
    /// <summary>
    /// Sounds built from these share indexes with AnswersSequence: the clip at position n belongs
    /// to the object at position n.
    /// </summary>
    public AudioClip[] Clips;
    public ParticleSystemCleaner starsFX;
    public GameObject[] AnswersSequence;
    public GameObject relistenBtn;
    public bool canClick = false;

    List<GameObject> CompletedQ = new List<GameObject>();
    Randomizer answRandom;

    bool rellPressed = false;
    // Sounds
    SoundManager sManager;

    SoundClip[] Sounds;
    SoundClip qSoundClip;
    SoundClip goodFXClip;
    SoundClip badFXClip;

    /// <summary>
    /// Seconds left of the relisten button's pressed look. It is set to 0.5 on each press and
    /// counted down in Update.
    /// </summary>
    float pressDelay;
    // Use this for initialization
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance ();
        // add the sounds to game
        goodFXClip = sManager.addSound (goodFX, "SFX");
        badFXClip = sManager.addSound (badFX, "SFX");
        qSoundClip = sManager.addSound (qClip, "SFX");
        Sounds = new SoundClip[Clips.Length];
        for (int f = 0; f < Clips.Length; f++) {
            Sounds [f] = sManager.addSound (Clips [f], "VOICE");
        }
        answRandom = new Randomizer(AnswersSequence);
        // scale in all objects
        for (int i = 0; i < AnswersSequence.Length; i++) {
            // Each object starts scaling in half a second after the previous one, so the third
            // starts at 1 second.
            AnswersSequence[i].transform.DOScale(1.0f,0.5f).SetEase(Ease.OutBack).SetDelay(i * 0.5f);
        }
        relistenBtn.AddComponent<MouseEventSystem>().MouseEvent += Relisten;
        // Start game
        StartCoroutine (PutQ ());
    }

    void Relisten(GameObject target, MouseEventType type){
        if (type == MouseEventType.OnMouseClick && canClick) {
            // getLastBlock holds the number drawn by the latest NextQ, which is the position of
            // the object being asked for.
            if (!sManager.IsPlaying (Sounds [answRandom.randomRule.getLastBlock ()])) {
                Sounds [answRandom.randomRule.getLastBlock ()].Play ();
            }
            rellPressed = true;
            pressDelay = 0.5f;
        }
    }
    // Update is called once per frame
    void Update() {
        if (rellPressed) {
            pressDelay -= Time.deltaTime;
        }
        // Once the countdown reaches zero, child 0 of the button is shown and child 1 hidden.
        // While time remains, the reverse holds, so child 1 is the pressed look.
        if (pressDelay <= 0) {
            rellPressed = false;
            relistenBtn.transform.GetChild(0).gameObject.SetActive(true);
            relistenBtn.transform.GetChild(1).gameObject.SetActive(false);
            return;
        }
        relistenBtn.transform.GetChild(0).gameObject.SetActive(false);
        relistenBtn.transform.GetChild(1).gameObject.SetActive(true);
    }
    /// <summary>
    /// Listener for all the zone in game, looking for mouse events
    /// </summary>
    /// <param name="target">the gameobject that send the event</param>
    /// <param name="type">the even type</param>
    void ListenAndChooseInteractivityGame_MouseEvent (GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.OnMouseClick && canClick) {
            if (CompletedQ.Contains(target)) {
                return;
            }
            // The clicked object's position in AnswersSequence must equal the number last drawn.
            if (System.Array.IndexOf (AnswersSequence, target) == answRandom.randomRule.getLastBlock ()) {
                canClick = false;
                // Stops the pending EnableMouse, which would open clicks during the stars.
                StopAllCoroutines();
                CompletedQ.Add(target);
                target.AddComponent<_2dxFX_AL_Frozen>();
                sManager.StopAll ();
                sManager.Play (goodFXClip);
                Instantiate (starsFX, target.transform.position, base.transform.rotation).ParticleSystemDone += ListenAndChooseInteractivityGame_ParticleSystemDone;
            } else {
                sManager.Play (badFXClip);
                // With its collider off, this object takes no clicks until NextQ turns the
                // collider back on.
                target.GetComponent<BoxCollider2D>().enabled = false;
                target.AddComponent<_2dxFX_AL_GrayScale>();
            }
        }
    }

    /// <summary>
    /// The particle (stars) FX has end the animation on good answer
    /// </summary>
    /// <param name="target">Sender object</param>
    void ListenAndChooseInteractivityGame_ParticleSystemDone (ParticleSystemEvent target)
    {
        if (!answRandom.randomRule.hasNumbersLeft ()) {
            Debug.Log ("End game good!");
            NextLevel = "";
            die (1);
        } else {
            NextQ ();
        }
    }
    /// <summary>
    /// putting some delay and loading q sound
    /// </summary>
    /// <returns>The q.</returns>
    IEnumerator PutQ()
    {
        qSoundClip.Play ();
        foreach (GameObject btn in AnswersSequence) {
            // Listeners are attached here, but clicks still wait for canClick, which opens only
            // after the question clip plus one more second.
            btn.AddComponent<MouseEventSystem>().MouseEvent += ListenAndChooseInteractivityGame_MouseEvent;
        }
        yield return new WaitForSeconds(qClip.length);
        yield return new WaitForSeconds(1.0f);
        canClick = true;
        NextQ ();
    }
    /// <summary>
    /// Load the random sound next question.
    /// </summary>
    void NextQ ()
    {
        for (int i = 0; i < AnswersSequence.Length; i++) {
            if (!CompletedQ.Contains (AnswersSequence [i])) {
                if (AnswersSequence [i].GetComponent<_2dxFX_AL_GrayScale> () != null) {
                    Destroy (AnswersSequence [i].GetComponent<_2dxFX_AL_GrayScale> ());
                }
                AnswersSequence [i].GetComponent<BoxCollider2D> ().enabled = true;
            }
        }
        // The return value is unused; the drawn number is read back through getLastBlock.
        answRandom.getRandom ();
        Sounds [answRandom.randomRule.getLastBlock ()].Play ();
        // Two delays run side by side, and clicks open after the shorter of the clip length and
        // one second; a 2.4 s clip opens clicks at 1 s.
        StartCoroutine (EnableMouse (Sounds [answRandom.randomRule.getLastBlock ()].Clip.length));
        StartCoroutine (EnableMouse (1.0f));
    }

    /// <summary>
    /// Enables clicking again after a delay
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="delay">Delay.</param>
    IEnumerator EnableMouse(float delay){
        yield return new WaitForSeconds (delay);
        canClick = true;
    }
}
