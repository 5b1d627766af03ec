/*
 * Drives a picking game in rounds. PutQ resets the answers, gives answer 0 or 1 a child from the
 * good half and every other answer a child from the bad half, plays the matching voice clip and
 * then enables clicks. A correct pick spawns stars. Their done event ends the game once goodRandom
 * is used up, and otherwise calls FadeInOut, whose VISIBLE event runs PutQ again. Wrong picks are
 * grayed, faded and disabled one at a time.
 */
using EduUtils.Visual;
using System.Collections;
using EduUtils.Events;
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual.FadeScreen;
using DG.Tweening;
using UnityEngine;

public class CarnivalInteractivityGame : ComicBookGameScript
{
	public AudioClip[] Clips;
	public AudioClip qClip;
	public AudioClip goodFX;
	public AudioClip badFX;
    public ParticleSystemCleaner starsFX;

    /// <summary>
    /// Awake clears this before Start runs. It becomes true only after the voice prompt in PutQ.
    /// </summary>
    [HideInInspector]
    public bool canClick = true;

	private Randomizer goodRandom;
	private Randomizer badRandom;

	public ObjectSequence[] Answers;

	private Vector3[] StartPositions;

	private FadeScreen FSCreen;

	private SoundManager sManager;
	private SoundClip[] Sounds;
	private SoundClip qSound;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

	// Use this for initialization
	void Start () {
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		Sounds = new SoundClip[Clips.Length];
		for (int i = 0; i < Clips.Length; i++) {
			Sounds [i] = sManager.addSound (Clips [i], "VOICE");
		}

		qSound = sManager.addSound (qClip, "VOICE");
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");

		// For 6 children, goodRandom covers 0..2 and badRandom covers 3..5. The click test reuses
		// (n-1)/2 as the good bound.
		goodRandom = new Randomizer (0, (Answers [0].children.Length - 1) / 2, false);
		badRandom = new Randomizer (Answers[0].children.Length/2, Answers [0].children.Length - 1, false);

		foreach (ObjectSequence obj in Answers) {
			obj.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += CarnivalInteractivityGame_MouseEvent; 
		}

		StartPositions = new Vector3[Answers.Length];
		for (int i = 0; i < StartPositions.Length; i++) {
			StartPositions [i] = Answers [i].transform.position;
			// Staggers the scale-in by 0.5 seconds per answer.
			Answers[i].transform.DOScale (1, 0.5f).SetDelay (0.5f * i);
		}

		FSCreen = FadeScreen.CreateFadeScreen (FadeState.INVISIBLE, "foreground9");
		FSCreen.FadeEvent += FSCreen_FadeEvent;

		qSound.Play ();
		// Delays the first voice prompt by the question clip's length.
		StartCoroutine (PutQ (qSound.Clip.length));
	}

	void Awake(){
		canClick = false;
	}

	void FSCreen_FadeEvent (FadeScreen target, FadeState state)
	{
		if (state == FadeState.VISIBLE) {
			// Each later round starts from this fade event rather than from the click.
			StartCoroutine (PutQ (0.5f));
		}
	}

	void CarnivalInteractivityGame_MouseEvent (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			if (canClick) {
				// Correct when the current child's sibling index is within the good half, e.g. 0
				// to 2 of 6.
				if (target.CurrentChild.transform.GetSiblingIndex () <= (Answers [0].children.Length - 1) / 2) {
					sManager.StopAll ();
					goodFXClip.Play ();
					// Stays false through the star effect and fade, until PutQ re-enables it.
					canClick = false;
                    Instantiate(starsFX, target.transform.position, transform.rotation).ParticleSystemDone += CarnivalInteractivityGame_ParticleSystemDone;

					for (int i = 0; i < Answers.Length; i++) {
						if (Answers [i] != target) {
							Answers [i].CurrentChild.GetComponent<SpriteRenderer> ().DOFade (0, 0.5f);
						}
					}

					// Waits 0.75 seconds so the other answers have faded before the move.
					target.transform.DOMove (Vector3.zero, 0.5f).SetEase (Ease.InOutBack).SetDelay (0.75f);
				} else {
					sManager.StopAll ();
					badFXClip.Play ();
					// canClick is untouched here, so other answers remain clickable.
					target.GetComponent<BoxCollider2D> ().enabled = false;
					target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale> ();
					target.CurrentChild.GetComponent<SpriteRenderer> ().DOFade (0, 0.5f).SetDelay (1);
				}
			}
		}
	}

	void CarnivalInteractivityGame_ParticleSystemDone (ParticleSystemEvent target)
	{
		// With no good numbers left, this ends the game. The empty NextLevel sends GameOutro to
		// Interface.
		if (!goodRandom.randomRule.hasNumbersLeft()) {
			Debug.Log ("END GOOD!");
			NextLevel = "";
			die (1);
		} else {
			FSCreen.FadeInOut (0.7f, 0.5f);
		}
	}

	IEnumerator PutQ(float delay){
		Reset ();

		// Picks answer 0 or 1 for the good item. Other indices always receive bad items.
		int goodSide = Random.value < 0.5f ? 0 : 1;

		for (int i = 0; i < Answers.Length; i++) {
			if (i == goodSide) {
				Answers [i].setCurrentChildIndex (goodRandom.getRandom (false));
			} else {
				Answers [i].setCurrentChildIndex (badRandom.getRandom (false));
			}
		}

		yield return new WaitForSeconds (delay);

		// Uses goodRandom's last block as the index into Sounds, so voice clips follow the good
		// children's order.
		sManager.Play (Sounds [goodRandom.randomRule.getLastBlock ()]);

		yield return new WaitForSeconds (Sounds[goodRandom.randomRule.getLastBlock()].Clip.length);

		canClick = true;
	}

	/// <summary>
	/// Called first in PutQ, it puts the previous round's children back to their start positions.
	/// It also removes grayscale, sets white color with full alpha and re-enables the colliders.
	/// </summary>
	void Reset(){
		for (int i = 0; i < Answers.Length; i++) {
			Answers [i].transform.position = StartPositions [i];

			if (Answers [i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale> ()) {
				Destroy (Answers [i].CurrentChild.GetComponent<_2dxFX_AL_GrayScale>());
			}

			Answers [i].CurrentChild.GetComponent<SpriteRenderer> ().color = Color.white;
			Answers [i].GetComponent<BoxCollider2D> ().enabled = true;
		}
	}
}
