using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Data;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;

/// <summary>
/// Objects are given random sprites; the one set to child 2 is voiced as the correct one, and a
/// click on it counts as right.
/// </summary>
public class VikingInteractivityGame : ComicBookGameScript {

	public bool canClick = true;
	public AudioClip GoodFX;
	public AudioClip BadFX;
	public AudioClip[] Clips;
	public AudioClip AskClip;
	public ParticleSystemCleaner starsFX;
	public ObjectSequence [] ObjSequence;
	Randomizer ObjRandom;

	SoundManager sManager;
	SoundClip [] Sounds;
	SoundClip AskSound;
	SoundClip goodFXSound;
	SoundClip badFXSound;

	void Start () {
		// sound configs
		SoundManager.reset();
		sManager = SoundManager.getInstance ();
		Sounds = new SoundClip[Clips.Length];
		for (int f = 0; f < Sounds.Length; f++) {
			Sounds [f] = sManager.addSound (Clips [f], "VOICE");
		}
		AskSound = sManager.addSound (AskClip, "VOICE");
		goodFXSound = sManager.addSound(GoodFX, "SFX");
		badFXSound = sManager.addSound(BadFX, "SFX");
		canClick = false;
		// The randomizer draws from child indices of the first sequence; every ObjSequence is
		// assumed to have the same children.
		ObjRandom = new Randomizer (ObjSequence[0].children);
		// adding event to objsequence
		foreach (ObjectSequence btn in ObjSequence) {
			btn.gameObject.AddComponent<SequenceMouseEvent> ().MouseEvent += InteractivityCap1Game2_MouseEvent;
		}
		// start the game!
		StartCoroutine (PutQ ());
	}
	/// <summary>
	/// The use click on a option
	/// it will check if click is the correct options
	/// </summary>
	/// <param name="target">Sender object</param>
	/// <param name="type">Event type</param>
	void InteractivityCap1Game2_MouseEvent(ObjectSequence target, MouseEventType type){
		if (type == MouseEventType.OnMouseClick && canClick) {
			sManager.StopAll ();
			// A click stops all sounds first, so the answer sound is never heard over the
			// voice-over.
			if (target.CurrentChildIndex == 2) {
				// correct answer
				sManager.Play (goodFXSound);
				// hide all gameobject except target
				for (int i = 0; i < ObjSequence.Length; i++) {
					if (ObjSequence [i] != target) {
						ObjSequence [i].gameObject.SetActive (false);
					}
				}
				target.transform.DOMove (Vector3.zero, 0.5f).SetEase (Ease.InOutBack).OnComplete (() => {
					Instantiate (starsFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += InteractivityCap1Game2_ParticleSystemDone;
					Debug.Log ("END GOOD!");
				});
				canClick = false;
			} else {
				// wrong answer
				sManager.Play (badFXSound);
				// A wrong pick loses its collider, so it cannot be chosen again.
				target.GetComponent<BoxCollider2D> ().enabled = false;
				target.CurrentChild.AddComponent<_2dxFX_AL_GrayScale> ();
				Debug.Log ("Bad!");
			}
		}
	}
	/// <summary>
	/// End good game!
	/// </summary>
	/// <param name="target">Sender object</param>
	void InteractivityCap1Game2_ParticleSystemDone(ParticleSystemEvent target){
		NextLevel = "";
		die (1);
	}
	IEnumerator PutQ(){
		sManager.Play (AskSound);
		yield return new WaitForSeconds (AskSound.Clip.length + 0.5f);
		yield return new WaitForSeconds (1.0f);

		// The int form of Random.Range excludes its upper bound, so any object may be picked.
		int goodIndex = Random.Range(0, ObjSequence.Length);
		ObjSequence [goodIndex].setCurrentChildIndex (2);
		// Blocking the good index keeps the other objects from drawing the same sprite.
		ObjRandom.randomRule.addBlock ((int)ObjSequence [goodIndex].CurrentChildIndex);
		for (int i = 0; i < ObjSequence.Length; i++) {
			ObjSequence[i].transform.DOScale(1.0f, 0.5f);
			if (i != goodIndex) {
				ObjSequence [i].setCurrentChildIndex (ObjRandom.getRandom());
			}
			yield return new WaitForSeconds (0.5f);
			// Each object's clip is played as it scales in; clip index equals the child index
			// shown.
			sManager.Play(Sounds[i == goodIndex ? (int)ObjSequence [goodIndex].CurrentChildIndex : ObjRandom.randomRule.getLastBlock()]);
			yield return new WaitForSeconds(Sounds[ObjSequence [i].CurrentChildIndex].Clip.length);
			yield return new WaitForSeconds(1.0f);
		}
		// Clicks are allowed only after every object has been shown and voiced.
		canClick = true;
	}


}
