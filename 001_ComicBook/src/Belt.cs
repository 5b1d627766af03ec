/*
 * Makes the Girl-tagged character invisible for a limited time on left click. LateUpdate starts
 * SetInvisible when InGameMenu.menuEnabled is set and the grounded active character is that
 * object. The coroutine toggles PlayerMethods.Instance.IsInvisible after the ActivateWeapon clip,
 * and LateUpdate switches it off once duration seconds have passed.
 */
using System.Collections;
using UnityEngine;

public class Belt : MonoBehaviour
{
	public float lastTime;
	public float duration = 20;
	public bool startTime = false;
	
	void LateUpdate()
	{
	    if (Input.GetKeyDown(KeyCode.Mouse0) && InGameMenu.menuEnabled)
	    {
			if(DataMissions.Instance.activCharacter == GameObject.FindWithTag("Girl") )
	    		if(DataMissions.Instance.activCharacter.GetComponent<CharacterController>().isGrounded)
					StartCoroutine(SetInvisible());
    	}
		
		// Example: invisibility starting at Time.time 5 with duration 20 is cleared on the first
		// frame after 25.
		if(startTime && duration + lastTime < Time.time)
		{
			PlayerMethods.Instance.IsInvisible = false;
			startTime = false;
		}
	}
	
	public IEnumerator SetInvisible()
	{
	    yield return new WaitForSeconds(GameObject.FindWithTag("Girl").animation["ActivateWeapon"].clip.length);
	    
		// This toggles rather than sets, so a click while already invisible ends the effect early.
		PlayerMethods.Instance.IsInvisible = !PlayerMethods.Instance.IsInvisible;
		
	    ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.invisibleEffect, transform.position, 2f);
		EffectsSoundsStorage.Instance.PlaySound(gameObject,EffectsSoundsStorage.Instance.eff_Invisible);
		
		if(PlayerMethods.Instance.IsInvisible)
		{
			startTime = true;
			lastTime = Time.time;
		}
	}
}
