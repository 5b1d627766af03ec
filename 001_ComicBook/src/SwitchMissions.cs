/*
 * Pressing a key from 0 to 5 starts a coroutine that calls Utils.Fade(In), waits two seconds and
 * loads the scene named mission_ plus that digit, so 3 loads mission_3.
 */
using UnityEngine;
using System.Collections;

public class SwitchMissions : MonoBehaviour {

	void LateUpdate () {
		if (Input.anyKeyDown){
			if (Input.inputString == "0" || Input.inputString == "1" || Input.inputString == "2" || Input.inputString == "3" || Input.inputString == "4" || Input.inputString == "5"){
				Debug.Log("Load mission "+Input.inputString); 
				StartCoroutine(LoadScene(System.Convert.ToInt16(Input.inputString)));
			}
		}
	}
	
	IEnumerator LoadScene(int numScene){
		Utils.Fade(Utils.States.In);
		yield return new WaitForSeconds(2);
		Application.LoadLevel("mission_"+numScene);
	}
	
}
