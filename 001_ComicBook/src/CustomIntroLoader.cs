/*
 * Loads the intro once. If settings say it was not played, it waits each frame for any pending
 * scene load to clear, then marks it played and loads Intro1.
 */
using System.Collections;
using EduUtils.Data;
using EduUtils.Interface.Navigation;
using UnityEngine;

public class CustomIntroLoader : MonoBehaviour {

	void Start () {
		if (!SettingsFactory.Settings.playedIntro) {
			StartCoroutine (LoadIntro ());
		}
	}

	IEnumerator LoadIntro(){
		if (Application.isPlaying || Debug.isDebugBuild) {
			while (Navigator.getInstance ().sceneToLoad != "") {
				yield return new WaitForEndOfFrame ();
			}
		} else {
			// This branch also waits until the Security check has run.
			while (Navigator.getInstance ().sceneToLoad != "" || !EduUtils.Interface.Security.alreadyChecked) {
				yield return new WaitForEndOfFrame ();
			}
		}

		SettingsFactory.Settings.playedIntro = true;
		Navigator.getInstance ().LoadLevel ("Intro1");
	}
}
