/*
 * Teleports a pushable box between paired trigger cubes: entering triggerCubeStart_N moves it to
 * triggerCubeEnd_N and the reverse, pairing each trigger with its partner by the last character of
 * the trigger's name. Both flags are cleared when a teleport starts. Each flag is set again only
 * when the box leaves a trigger of its kind, so arriving inside the destination trigger does not
 * send the box straight back.
 */
using UnityEngine;
using System.Collections;

public class M2_PushedBox : MonoBehaviour
{
	private bool canTriggerEnd;
	/// <summary>
	/// Only the start side is armed at first; the end side arms once the box has left an end
	/// trigger.
	/// </summary>
	private bool canTriggerStart = true;
	private enum Place {Start, End}
	
	void OnTriggerEnter(Collider trigger)
	{
		if (trigger.name.Contains("triggerCubeStart") && canTriggerStart)
		{
			canTriggerStart = false;
			canTriggerEnd = false;
			StartCoroutine(TeleportBox(trigger.gameObject, Place.End));
		}
		
		if (trigger.name.Contains("triggerCubeEnd") && canTriggerEnd)
		{
			canTriggerEnd = false;
			canTriggerStart = false;
			StartCoroutine(TeleportBox(trigger.gameObject, Place.Start));
		}
		
		if(trigger.name == "DeathPlatform" && name != "pushBox_shot")
			M2_VoiceStorage.Instance.PlaySound(GameObject.FindWithTag("Girl").transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G4);
		
		if(trigger.name == "triggerBox")
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
	}
	
	void OnTriggerExit(Collider trigger)
	{
		if (trigger.name.Contains("triggerCubeStart"))
		{
	        canTriggerStart = true;
		}
		
		if (trigger.name.Contains("triggerCubeEnd"))
		{
	        canTriggerEnd = true;
		}
	    
	}
	
	IEnumerator TeleportBox(GameObject triggerGO, Place place)
	{
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BoxTeleport);
		
		rigidbody.isKinematic = true;
		iTween.MoveTo(gameObject, iTween.Hash("x", triggerGO.transform.position.x, "z", triggerGO.transform.position.z, "time", 0.5f));
		
		yield return new WaitForSeconds(0.7f);

		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
		
		renderer.enabled = false;
		
		yield return new WaitForSeconds(0.1f);
		
		// For example, trigger "triggerCubeStart_3" with Place.End finds "triggerCubeEnd_3"; only
		// one suffix character is used, and a missing partner leaves end null.
		GameObject end = GameObject.Find("triggerCube" + place + "_" + triggerGO.name.Substring(triggerGO.name.Length - 1));
		
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, end.transform.position);
		
		yield return new WaitForSeconds(0.1f);
		
		transform.position = end.transform.position;

		rigidbody.isKinematic = false;
		
		renderer.enabled = true;
		
	}
}
