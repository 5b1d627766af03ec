/*
 * Fires the Boy's bracer laser while the left mouse button is held and the Boy is the active
 * character; nothing happens while the bracer mesh is hidden. Shoot turns on the laser script, its
 * particles and the trigger collider after a half-second delay. Releasing the button stops pending
 * coroutines and, if the laser script is on, switches all of them off again.
 */
using UnityEngine;
using System.Collections;

public class BracerM4 : MonoBehaviour {
	
	protected GameObject bracer, laserEff, coll;
	
	protected void Start() {
		bracer = transform.FindChild("bracer_").gameObject;
		laserEff = transform.FindChild("LaserShot").gameObject;
		coll = transform.FindChild("bracer_collider").gameObject;
	}
	
	protected void Update() {
		if(!bracer.renderer.enabled) return;
		
		if (Input.GetKey(KeyCode.Mouse0)) {
			if(DataMissions.Instance.activCharacter == GameObject.FindWithTag("Boy")) startShoot();
		}
		else {
			StopAllCoroutines();
			if(laserEff.GetComponent<LaserShot>().enabled) { 
				TP_Animator.Instance.UseBoy();
				laserEff.GetComponent<ParticleRenderer>().enabled = false;
				laserEff.GetComponent<ParticleEmitter>().emit = false;
				laserEff.GetComponent<LaserShot>().enabled = false;
				coll.collider.enabled = false;
				coll.GetComponent<M3_TriggerLaser>().enabled = false;
			}
		}
	}
	
	protected void startShoot() {
		// Once the collider is on, holding the button only keeps the Using state and the Shoot
		// animation going.
		if(!coll.collider.enabled) StartCoroutine(Shoot());
		
		TP_Animator.Instance.State = TP_Animator.CharacterState.Using;
		GameObject.FindWithTag("Boy").animation.CrossFade("Shoot");
	}
	
	protected IEnumerator Shoot() {
		yield return new WaitForSeconds(0.5f);
		laserEff.GetComponent<LaserShot>().enabled = true;
		laserEff.GetComponent<ParticleRenderer>().enabled = true;
		
		coll.GetComponent<M3_TriggerLaser>().enabled = true;
		coll.collider.enabled = true;
		
		StopCoroutine("Shoot");
	}
}
