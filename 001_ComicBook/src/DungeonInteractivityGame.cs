using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Data;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Sound;

/// <summary>
/// Same flow as the Viking game: the correct answer is child 2, the one voiced
/// as the target.
/// </summary>
public class DungeonInteractivityGame : ComicBookGameScript {
	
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
		// All ObjSequence entries are assumed to share the children of the first.
		ObjRandom = new Randomizer (ObjSequence [0].children);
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
		NextLevel = "cap6game2";
		die (1);
	}
	IEnumerator PutQ(){
		sManager.Play (AskSound);
		yield return new WaitForSeconds (AskSound.Clip.length + 0.5f);

		// The int form of Random.Range excludes its maximum, so any object may be chosen.
		int goodIndex = Random.Range(0, ObjSequence.Length);
		ObjSequence [goodIndex].setCurrentChildIndex (2);
		ObjRandom.randomRule.addBlock ((int)ObjSequence [goodIndex].CurrentChildIndex);
		for (int i = 0; i < ObjSequence.Length; i++) {
			ObjSequence[i].transform.DOScale(1.0f, 0.5f);
			if (i != goodIndex) {
				ObjSequence [i].setCurrentChildIndex (ObjRandom.getRandom());
			}
			yield return new WaitForSeconds (0.5f);
			sManager.Play(Sounds[i == goodIndex ? (int)ObjSequence [goodIndex].CurrentChildIndex : ObjRandom.randomRule.getLastBlock()]);
			// There is no extra second between objects here, so each clip follows the previous one
			// after 0.5 s.
			yield return new WaitForSeconds(Sounds[ObjSequence [i].CurrentChildIndex].Clip.length);
		}
		canClick = true;
	}

}
