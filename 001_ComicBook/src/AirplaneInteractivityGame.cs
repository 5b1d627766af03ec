/*
 * Runs a round-based picking game over the Answers sequences. Each round, PutQ puts a good item on
 * answer 0 or 1 and bad items on the others, plays the good item's voice clip, then allows clicks.
 * A correct click plays stars; when they finish, the game either ends through die or fades the
 * screen, and the fade's VISIBLE event starts the next PutQ. A wrong click grays out and fades
 * only that item, and clicking stays on.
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

public class AirplaneInteractivityGame : ComicBookGameScript
{
	public AudioClip[] Clips;
	public AudioClip qClip;
	public AudioClip goodFX;
	public AudioClip badFX;
    public ParticleSystemCleaner starsFX;

    /// <summary>
    /// Awake sets this false before Start, and only the end of PutQ turns it true, so clicks during
    /// the question and voice prompt are ignored.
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

		// Splits the first sequence's child indices into halves. With 6 children, good draws come
		// from 0..2 and bad draws from 3..5. The click check below uses the same (n-1)/2 bound.
		goodRandom = new Randomizer (0, (Answers [0].children.Length - 1) / 2, false);
		badRandom = new Randomizer (Answers[0].children.Length/2, Answers [0].children.Length - 1, false);

		foreach (ObjectSequence obj in Answers) {
			obj.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += CarnivalInteractivityGame_MouseEvent; 
		}

		StartPositions = new Vector3[Answers.Length];
		for (int i = 0; i < StartPositions.Length; i++) {
			StartPositions [i] = Answers [i].transform.position;
			// Each answer scales in half a second after the previous one.
			Answers[i].transform.DOScale (1, 0.5f).SetDelay (0.5f * i);
		}

		FSCreen = FadeScreen.CreateFadeScreen (FadeState.INVISIBLE, "foreground9");
		FSCreen.FadeEvent += FSCreen_FadeEvent;

		qSound.Play ();
		// The first round waits for the question clip to end before the item's voice plays.
		StartCoroutine (PutQ (qSound.Clip.length));
	}

	void Awake(){
		canClick = false;
	}

	void FSCreen_FadeEvent (FadeScreen target, FadeState state)
	{
		if (state == FadeState.VISIBLE) {
			// This is where every round after the first is laid out, once FadeInOut reports
			// VISIBLE.
			StartCoroutine (PutQ (0.5f));
		}
	}

	void CarnivalInteractivityGame_MouseEvent (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK) {
			if (canClick) {
				// A current child whose sibling index is at most (n-1)/2 counts as correct. With 6
				// children, that is indices 0 to 2.
				if (target.CurrentChild.transform.GetSiblingIndex () <= (Answers [0].children.Length - 1) / 2) {
					sManager.StopAll ();
					goodFXClip.Play ();
					// Blocks further clicks until the next PutQ finishes.
					canClick = false;
                    Instantiate(starsFX, target.transform.position, transform.rotation).ParticleSystemDone += CarnivalInteractivityGame_ParticleSystemDone;

					for (int i = 0; i < Answers.Length; i++) {
						if (Answers [i] != target) {
							Answers [i].CurrentChild.GetComponent<SpriteRenderer> ().DOFade (0, 0.5f);
						}
					}

					// The delay lets the other answers fade out before the winner moves to the
					// origin.
					target.transform.DOMove (Vector3.zero, 0.5f).SetEase (Ease.InOutBack).SetDelay (0.75f);
				} else {
					sManager.StopAll ();
					badFXClip.Play ();
					// Only this item is disabled. canClick stays true, so the player can try
					// another one.
					target.GetComponent<BoxCollider2D> ().enabled = false;
					target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale> ();
					target.CurrentChild.GetComponent<SpriteRenderer> ().DOFade (0, 0.5f).SetDelay (1);
				}
			}
		}
	}

	void CarnivalInteractivityGame_ParticleSystemDone (ParticleSystemEvent target)
	{
		// Once goodRandom has no numbers left, the game ends. The empty NextLevel makes GameOutro
		// load Interface.
		if (!goodRandom.randomRule.hasNumbersLeft()) {
			Debug.Log ("END GOOD!");
			NextLevel = "";
			die (1);
		} else {
			FSCreen.FadeInOut (0.7f, 0.5f);
		}
	}

	IEnumerator PutQ(float delay){
		ResetAll ();

		// Only answer 0 or 1 can hold the good item. Any further answers get bad items.
		int goodSide = Random.value < 0.5f ? 0 : 1;

		for (int i = 0; i < Answers.Length; i++) {
			if (i == goodSide) {
				Answers [i].setCurrentChildIndex (goodRandom.getRandom (false));
			} else {
				Answers [i].setCurrentChildIndex (badRandom.getRandom (false));
			}
		}

		yield return new WaitForSeconds (delay);

		// The voice clip is picked by goodRandom's last block, so Clips must be ordered like the
		// good children.
		sManager.Play (Sounds [goodRandom.randomRule.getLastBlock ()]);

		yield return new WaitForSeconds (Sounds[goodRandom.randomRule.getLastBlock()].Clip.length);

		canClick = true;
	}

	/// <summary>
	/// Runs before the new children are chosen, so it undoes the previous round on the old current
	/// children. The white color also restores the alpha that DOFade set to 0.
	/// </summary>
	void ResetAll(){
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
