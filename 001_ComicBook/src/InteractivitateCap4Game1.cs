/*
 * Runs a single-question round. One randomly drawn object gets the correct sprite and the others
 * get sprites drawn from wrongIndexes. A chain of AnswerSound coroutines then voices the prompt
 * and each object in turn before clicks open. A click on the correct sprite leads, through the
 * star effect, to the next level; any other click dims that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine.UI;


public class InteractivitateCap4Game1 : ComicBookGameScript
{
	public ObjectSequence[] answers;
	public AudioClip[] answersFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public float timeBetweenSounds;
	public float timeToShowAnswer;
	/// <summary>
	/// Child index of the correct sprite. A click is right when the clicked object currently shows
	/// this child, whichever slot it landed in.
	/// </summary>
	public int correctIndex;
	public int[] wrongIndexes;
	public ParticleSystemCleaner starFX;
	Randomizer answersRand;
	Randomizer wrongNumberRand;
	SoundManager sManager;
	SoundClip[] answersFXClips;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	bool canClick;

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
		PutQuestion ();
	}

	void doAnswersClick (ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.OnMouseClick && canClick) {
			if (correctIndex == target.CurrentChildIndex) {
				canClick = false;
				sManager.Play(goodFXClip);
				Debug.Log ("Good");
				for (int i = 0; i < answers.Length; i++) {
					if (target == answers [i]) {
						ScaleObject (answers[i], 2.0f, true);
						MoveObject (answers [i]);
					} else {
						ScaleObject(answers[i], 0.0f);
					}
					// This is scheduled only on the last pass, so EndGame fires once, after the
					// timeToShowAnswer-long tweens have finished.
					if(i == answers.Length - 1){
						Invoke("EndGame", timeToShowAnswer * 2);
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

	void EndGame(){
		Instantiate(starFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += doStarFXDone;
	}

	void doStarFXDone(ParticleSystemEvent target){
		Debug.Log ("End Game Good");
		NextLevel = "cap4game2";
		die (1);
	}

	void PutQuestion ()
	{
		wrongNumberRand = new Randomizer (wrongIndexes);
		// The first draw gets the correct sprite. The loop then makes answers.Length - 1 more
		// draws for wrong sprites, picked through a fresh wrongNumberRand on each call.
		answers [answersRand.getRandom ()].setCurrentChildIndex (correctIndex);
		for (int i = 1; i < answers.Length; i++) {
			answers [answersRand.getRandom ()].setCurrentChildIndex (wrongIndexes [wrongNumberRand.getRandom ()]);
		}
		StartCoroutine (AnswerSound (-1));
	}

	IEnumerator AnswerSound(int index, int buttonIndex = -1){
		if (index != -1 && index < answers.Length) {
			ScaleObject (answers [index], 1.0f);
			yield return new WaitForSeconds (timeToShowAnswer);
		}
		// Clip 0 is the prompt voiced for index -1, so each answer's clip sits one past its child
		// index; an object showing child 3 plays answersFXClips[4].
		int seq = index == -1 ? 0 : (int)answers[index].CurrentChildIndex + 1;
		float len = answersFXClips [seq].Length;
		sManager.Play (answersFXClips [seq]);
		yield return new WaitForSeconds(len + (index >= answers.Length - 1 ? timeBetweenSounds : 0));
		yield return new WaitForEndOfFrame ();
		// Each step starts the next one. With three answers the chain runs -1, 0, 1, 2, and only
		// the last step opens clicks, after an extra timeBetweenSounds pause.
		if (index >= answers.Length - 1) {
			canClick = true;
		} else {
			StartCoroutine (AnswerSound (index + 1));
		}
	}

	void ShowObject (ObjectSequence answer, float fadeValue = 1)
	{
		SpriteRenderer rend = answer.GetCurrentSavedComponent<SpriteRenderer>();
		// A fadeValue of 1 gives opaque white; any other value gives dark grey at that alpha, so
		// 0.5 gives (0.25, 0.25, 0.25, 0.5).
		float color = fadeValue == 1 ? 1 : 0.25f;
		rend.DOColor(new Color(color, color, color, fadeValue), timeToShowAnswer).SetEase (Ease.Linear);
	}

	void ScaleObject (ObjectSequence answer, float scaleValue, bool good = false)
	{
		answer.transform.DOScale (Vector3.one * scaleValue, timeToShowAnswer).SetEase (Ease.Linear);
		if(good){
			answer.transform.DOMove(Vector3.zero, timeToShowAnswer).SetEase (Ease.Linear);
		}
	}

	void MoveObject(ObjectSequence answer){
		answer.transform.DOMoveX (0, timeToShowAnswer, false).SetEase (Ease.Linear);
	}
}
