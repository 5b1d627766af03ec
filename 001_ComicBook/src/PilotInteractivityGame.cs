/*
 * Runs a single-question picking game. PutQ asks the question, gives one random sequence child 2
 * (the correct child), gives the others random children, and scales each item in while playing its
 * clip in turn, then enables clicks. A correct click hides the other items, moves the winner to
 * the origin and spawns stars, whose done event calls die with the next game. Wrong clicks gray
 * out and disable only that item.
 */
using System.Collections;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using DG.Tweening;
using UnityEngine;

public class PilotInteractivityGame : ComicBookGameScript {
    public AudioClip GoodFX, BadFX;
    public AudioClip[] Clips;
    public AudioClip AskClip;
    public ParticleSystemCleaner starsFX;

    [HideInInspector]
    public bool canClick = true;

    public ObjectSequence[] ObjSequence;
    Randomizer ObjRandom;

    private SoundManager sManager;
    private SoundClip[] Sounds;
    private SoundClip AskSound;
    private SoundClip goodFXSound;
    private SoundClip badFXSound;

    // Use this for initialization
    void Start () {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        Sounds = new SoundClip[Clips.Length];
        for (int i = 0; i < Sounds.Length; i++) {
            Sounds[i] = sManager.addSound(Clips[i], "VOICE");
        }

        AskSound = sManager.addSound(AskClip, "VOICE");

        goodFXSound = sManager.addSound(GoodFX, "SFX");
        badFXSound = sManager.addSound(BadFX, "SFX");

        // Stays false until PutQ has presented every item.
        canClick = false;

        // Draws come from the first sequence's children, so all sequences must share that child
        // order.
        ObjRandom = new Randomizer(ObjSequence[0].children, false);

        foreach (ObjectSequence obj in ObjSequence) {
            obj.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += InteractivityCap1Game2_MouseEvent;
        }

        StartCoroutine(PutQ());
    }

    void InteractivityCap1Game2_MouseEvent (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			if (canClick) {
				sManager.StopAll ();

				// Child index 2 is the correct answer, matching what PutQ assigns to goodIndex.
				if (target.CurrentChildIndex == 2) {
					sManager.Play (goodFXSound);
					for (int i = 0; i < ObjSequence.Length; i++) {
						if (ObjSequence [i] != target) {
							ObjSequence [i].gameObject.SetActive (false);
						}
					}

					// Stars spawn only after the move completes, and their done event leads to
					// die.
					target.transform.DOMove (new Vector3 (0, 0, 0), 0.5f).SetEase (Ease.InOutBack).OnComplete (delegate {
                        Instantiate(starsFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += InteractivityCap1Game2_ParticleSystemDone;
						Debug.Log ("END GOOD!");
					});

					// Set right after the tween starts, so no second click is accepted.
					canClick = false;
				} else {
					sManager.Play (badFXSound);
					// canClick stays true, so the player can keep choosing among the remaining
					// items.
					target.GetComponent<BoxCollider2D> ().enabled = false;
					target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale> ();

					Debug.Log ("Bad!");
				}
			}
		}
	}

	void InteractivityCap1Game2_ParticleSystemDone (ParticleSystemEvent target)
	{
		// Chains to the next game through GameOutro instead of returning to Interface.
		NextLevel = "cap9game2";
		die (1);
	}

	IEnumerator PutQ(){
		sManager.Play (AskSound);

		yield return new WaitForSeconds (AskSound.Clip.length + 0.5f);

		// Any sequence can hold the correct child, e.g. index 0 to 2 for three sequences.
		int goodIndex = Random.Range(0, ObjSequence.Length);
		ObjSequence [goodIndex].setCurrentChildIndex (2);
		// Records child 2 as a block in ObjRandom's rule before the wrong items draw from it.
		ObjRandom.randomRule.addBlock ((int)ObjSequence [goodIndex].CurrentChildIndex);

		for (int i = 0; i < ObjSequence.Length; i++) {
			ObjSequence [i].transform.DOScale (1, 0.5f);

			if (i != goodIndex) {
				ObjSequence [i].setCurrentChildIndex (ObjRandom.getRandom (false));
			}

			yield return new WaitForSeconds (0.5f);

			if (i == goodIndex) {
				// Sounds is indexed by child index, so Clips must follow the children's order.
				sManager.Play (Sounds [ObjSequence [goodIndex].CurrentChildIndex]);
			} else {
				sManager.Play (Sounds [ObjRandom.randomRule.getLastBlock ()]);
			}

			// Each item's clip plays out before the next item scales in.
			yield return new WaitForSeconds (Sounds [ObjSequence [i].CurrentChildIndex].Clip.length);
		}

		canClick = true;
	}
}
