/*
 * Handles entry into a kill volume. In mission_2 a Boy or Girl is moved back to the plate it last
 * stood on, and the camera returns after two seconds. Anything else is destroyed, and if it was a
 * character or the push box the level reloads with points reset.
 */
using UnityEngine;
using System.Collections;

public class DeathPlatform : MonoBehaviour {

	void OnTriggerEnter(Collider trigger)
	{
		if(Application.loadedLevelName == "mission_2")
		if(trigger.tag == "Boy" || trigger.tag == "Girl")
		{
			// Example: a lastTouchPlate named plate_3 gives char_plate_3 through Substring(6).
			PlayerMethods.Instance.MoveGOToTarget(trigger.gameObject,GameObject.Find("char_plate_" + DataMissions.Instance.lastTouchPlate.name.Substring(6)));
			StartCoroutine(ActivateCamera());
			return;
		}
		// The coroutine checks the object before its first yield, so the check runs before the
		// Destroy below takes effect.
		StartCoroutine(FailAndLoadCurrentScene(trigger.gameObject));
		Destroy(trigger.gameObject);

	}

	IEnumerator ActivateCamera()
	{
		yield return new WaitForSeconds(2f);
		TP_Camera.Instance.enabled = true;
	}
	
	IEnumerator FailAndLoadCurrentScene(GameObject trigger)
	{
		if(trigger.GetComponent<CharacterController>() != null || trigger.name == "pushBox")
		{
			if(Application.loadedLevelName == "scene_1")
				DataMissions.Instance.ResetM1();
			
			Utils.Fade(Utils.States.In);
			yield return new WaitForSeconds(2);
			PlayerStats.getInstance().points = DataMissions.Instance.startPoints;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
