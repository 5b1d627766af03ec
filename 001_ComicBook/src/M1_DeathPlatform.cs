/*
 * Destroys whatever enters the trigger. If that object had a CharacterController, the scene fades
 * and reloads after two seconds, with mission 1 data reset first in scene_1.
 */
using UnityEngine;
using System.Collections;

public class M1_DeathPlatform : MonoBehaviour {

	void OnTriggerEnter (Collider trigger)
	{
			// The coroutine runs up to its first yield here, so the CharacterController check
			// happens before Destroy.
			StartCoroutine( FailAndLoadScene(trigger.gameObject));
			Destroy(trigger.gameObject);
	}

	IEnumerator FailAndLoadScene(GameObject trigger)
	{
		if(trigger.GetComponent<CharacterController>() != null)
		{
			if(Application.loadedLevelName == "scene_1")
			{
				DataMissions.Instance.ResetM1();
			}
			Utils.Fade(Utils.States.In);
			yield return new WaitForSeconds(2);
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
