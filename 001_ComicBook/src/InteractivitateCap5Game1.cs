/*
 * Runs a multi-round game. The objects first get random sprites and an intro clip plays; then each
 * round voices one randomly chosen object and waits for a click on that object's slot. A right
 * click pulses the object, and when the pulse ends PutQuestion starts the next round, until toAsk
 * rounds have passed. A wrong click plays the error sound and dims the object. The listen button
 * replays the current clip and swaps its own sprite while it plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;

public class InteractivitateCap5Game1 : ComicBookGameScript
{
	public ObjectSequence[] answers;
	public AudioClip[] answersFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public float timeBetweenSounds;
	public float timeToShowAnswer;
	public ObjectSequence listenButton;
	[Range(1, 5)]
	public int toAsk;
	[ReadOnly]
	public int asked;

	Randomizer answersRand;
	SoundManager sManager;
	SoundClip[] answersFXClips;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	AudibleSound currentSound;
	bool canClick;
	/// <summary>
	/// Position in answers of the object last voiced, or -1 during the intro. Clicks are judged
	/// against this slot, not against a sprite child.
	/// </summary>
	int currentIndex;
	Coroutine skinSwap;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();
		answersFXClips = sManager.addSounds (answersFX, "VOICE").ToArray ();
		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		answersRand = new Randomizer (answers);
		for (int i = 0; i < answers.Length; i++) {
			answers[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doAnswersClick;
		}
		listenButton.gameObject.AddComponent<MouseEventSystem> ().MouseEvent += doListenClick;
		InitLevel ();
	}

	void doListenClick(GameObject target, MouseEventType type){
		if(type == MouseEventType.OnMouseClick && canClick){
			if (currentSound != null) {
				currentSound.Stop ();
			}
            StartCoroutine(AnswerSound(currentIndex, true));
		}
	}

	void doAnswersClick (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.OnMouseClick && canClick) {
			int i = System.Array.IndexOf (answers, target);
			if (currentIndex == i) {
				canClick = false;
				sManager.Play (goodFXClip);
				Debug.Log ("Good");
				foreach (ObjectSequence ans in answers) {
					if (target == ans) {
						MoveObject (target);
					} else {
						ShowObject(ans, 0.5f);
					}
				}
			} else {
				if(!sManager.IsPlaying(badFXClip)){
					sManager.Play (badFXClip);
				}
				Debug.Log ("Bad");
				ShowObject (target, 0.5f);
			}
		}
	}

	void InitLevel ()
	{
		for (int i = 0; i < answers.Length; i++) {
			answers [i].setCurrentChildIndex (answersRand.getRandom ());
		}
		// The same Randomizer is reused later to pick which object to voice, so its draws are
		// reset after the sprites are dealt.
		answersRand.randomRule.Reset ();
		StartCoroutine (FirstShowObject ());
		StartCoroutine (AnswerSound (-1));
	}

	IEnumerator FirstShowObject ()
	{
		for (int i = 0; i < answers.Length; i++) {
			answers [i].transform.DOScale (Vector3.one, timeToShowAnswer).SetEase (Ease.Linear);
			yield return new WaitForSeconds (0.25f);
		}
	}

	void PutQuestion ()
	{
		asked++;
		// Runs once per round. With toAsk 3, the calls that raise asked to 1, 2 and 3 each ask a
		// question, and the fourth call ends the game.
		if (asked > toAsk) {
			Debug.Log ("End Game Good");
			NextLevel = "";
			die (1);
		} else {
            if (currentSound != null)
            {
                currentSound.Stop();
            }
			foreach (ObjectSequence answer in answers) {
				// Undoes the previous round: the sorting order 1 and the dimming set on click
				// return to 0 and full colour. The next clip waits timeToShowAnswer for that fade.
				answer.GetCurrentSavedComponent<SpriteRenderer>().sortingOrder = 0;
				ShowObject (answer);
			}
			Invoke ("PutAnswerSound", timeToShowAnswer);
		}
	}

	IEnumerator AnswerSound (int index, bool replay = false)
	{
		currentIndex = index;
		// Clip 0 is the intro; an object's clip sits one past its child index.
		int seq = index == -1 ? 0 : (int)answers [index].CurrentChildIndex + 1;
		float len = answersFXClips [seq].Length;
		currentSound = sManager.Play (answersFXClips [seq]);
		if (replay)
		{
			if(skinSwap != null)
				StopCoroutine(skinSwap);
			skinSwap = StartCoroutine(ChangeSoundButtonSkin (len));
		}
		// A replay leaves canClick as it is; only the first playing of a round's clip opens
		// clicks.
		yield return new WaitForSeconds (len + (index == -1 ? timeBetweenSounds : 0));
		if (index == -1) {
			PutQuestion ();
		} else if(!replay){
			canClick = true;
		}
	}
    
    IEnumerator ChangeSoundButtonSkin(float duration)
    {
        listenButton.setCurrentChildIndex(1);
        yield return new WaitForSeconds(duration);
        listenButton.setCurrentChildIndex(0);
    }

	void ShowObject (ObjectSequence answer, float fadeValue = 1)
	{
		SpriteRenderer rend = answer.GetCurrentSavedComponent<SpriteRenderer>();
		float color = fadeValue == 1 ? 1 : 0.25f;
		rend.DOColor(new Color(color, color, color, fadeValue), timeToShowAnswer).SetEase (Ease.Linear);
	}

	void MoveObject(ObjectSequence answer){
		answer.GetCurrentSavedComponent<SpriteRenderer> ().sortingOrder = 1;
		// Two yoyo loops grow the object to 1.5 and back. PutQuestion runs only when both loops
		// end, so no new round starts mid-pulse.
		answer.transform.DOScale (Vector3.one * 1.5f, timeToShowAnswer).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(PutQuestion);
	}

	void PutAnswerSound ()
	{
		StartCoroutine (AnswerSound (answersRand.getRandom ()));
	}

}
