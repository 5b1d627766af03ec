/*
 * Waits until both the Boy and the Girl have entered this trigger, switching the controlled
 * character one second after each entry, then raises introM5 and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class M5_TriggerCutScene : MonoBehaviour {
	private bool isGirlEnter, isBoyEnter;
	
    private void OnTriggerEnter(Collider trigger) {
		if(trigger.tag == "Boy") {
			StartCoroutine(SwitchChar());
			isBoyEnter = true;
		}
		if(trigger.tag == "Girl") { 
			StartCoroutine(SwitchChar());
			isGirlEnter = true;
		}
		
		if(isBoyEnter && isGirlEnter) {
			DataMissions.Instance.introM5 = true;
			Destroy(gameObject);
		}
    }
	
	private IEnumerator SwitchChar() {
		yield return new WaitForSeconds(1f);
		CharacterManager.Instance.SwitchCharacter();
	}
}
