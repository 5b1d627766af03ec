/*
 * When a Boy- or Girl-tagged collider enters, disables TP_Camera and plays that character's scream
 * on its SoundVoices child; other colliders are ignored.
 */
using UnityEngine;

public class DeathSound : MonoBehaviour {

	void OnTriggerEnter(Collider trigger)
	{
		if(trigger.tag == "Boy")
		{
			TP_Camera.Instance.enabled = false;
			EffectsSoundsStorage.Instance.PlaySound(trigger.gameObject.transform.FindChild("SoundVoices").gameObject, EffectsSoundsStorage.Instance.eff_BoyAhhh);
		}
		if(trigger.tag == "Girl")
		{
			TP_Camera.Instance.enabled = false;
			EffectsSoundsStorage.Instance.PlaySound(trigger.gameObject.transform.FindChild("SoundVoices").gameObject, EffectsSoundsStorage.Instance.eff_GirlAhhh);
		}
	}
}
