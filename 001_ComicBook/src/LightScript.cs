/*
 * Fades this light up to intensity 5 over two seconds when a collider enters the trigger, and down
 * to 0 when one leaves, starting from its current value.
 */
using UnityEngine;

public class LightScript : MonoBehaviour {

	
	void OnTriggerEnter()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<Light>().intensity,
										"to", 5d,
										"time", 2,
										"onUpdate", "ChangeLightIntensity"));
	}

	void OnTriggerExit()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<Light>().intensity,
										"to", 0,
										"time", 2,
										"onUpdate", "ChangeLightIntensity"));
	}

	void ChangeLightIntensity(float value)
	{
		this.GetComponent<Light>().intensity = value;
	}
}
