/*
 * Drives the boy's laser bracer while the left mouse button is held. LateUpdate calls startShoot
 * every frame for the grounded Boy-tagged active character, and Shoot switches on the beam, its
 * particles and its trigger collider after half a second. Releasing the button calls StopShoot,
 * which cancels a pending shot and switches all of it off again. Nothing runs while the bracer
 * mesh is hidden.
 */
using System.Collections;
using UnityEngine;

public class Bracer : MonoBehaviour
{
	protected GameObject bracer;
	protected GameObject laserEff;
	protected GameObject coll;
	protected Coroutine shot;
	
	protected void Start()
	{
		// Needs children named bracer_, LaserShot and bracer_collider; a missing one makes
		// FindChild return null and these lines throw.
		bracer = transform.FindChild("bracer_").gameObject;
		laserEff = transform.FindChild("LaserShot").gameObject;
		coll = transform.FindChild("bracer_collider").gameObject;
	}
	
	protected void LateUpdate()
	{
		if(!bracer.renderer.enabled)
			return;
		
		if(Input.GetKey(KeyCode.Mouse0))
		{
			if (DataMissions.Instance.activCharacter == GameObject.FindWithTag("Boy") && InGameMenu.menuEnabled)
				if(DataMissions.Instance.activCharacter.GetComponent<CharacterController>().isGrounded)
					startShoot();

		}
		else
			StopShoot();
	}
	
	public void StopShoot()
	{
		// Stopping every coroutine cancels a Shoot still in its 0.5 second wait, so a short click
		// never fires the beam.
		StopAllCoroutines();
		shot = null;

		// The LaserShot component's enabled state marks the beam as on, so the teardown runs once
		// even though StopShoot is called on every frame the button is up.
		if(laserEff.GetComponent<LaserShot>().enabled)
		{
			this.audio.Stop();
			TP_Animator.Instance.UseBoy();
			laserEff.GetComponent<ParticleRenderer>().enabled = false;
			laserEff.GetComponent<ParticleEmitter>().emit = false;
			laserEff.GetComponent<LaserShot>().enabled = false;
			coll.collider.enabled = false;
			coll.GetComponent<M3_TriggerLaser>().enabled = false;
			DataMissions.Instance.isBracerActiv = false;
		}
	}
	
	protected void startShoot()
	{
		// Only one shot coroutine starts: it is kept until StopShoot, and the collider is on once
		// the beam fires.
		if(! coll.collider.enabled && shot == null)
			shot = StartCoroutine(Shoot());
		
		TP_Animator.Instance.State = TP_Animator.CharacterState.Using;
		GameObject.FindWithTag("Boy").animation.CrossFade("Shoot");
	}
	
	protected IEnumerator Shoot()
	{
		yield return new WaitForSeconds(0.5f);
		EffectsSoundsStorage.Instance.PlaySound(gameObject,EffectsSoundsStorage.Instance.eff_ShootLaser);
		
		this.audio.loop = true;
		
		laserEff.GetComponent<LaserShot>().enabled = true;
		laserEff.GetComponent<ParticleRenderer>().enabled = true;
		coll.GetComponent<M3_TriggerLaser>().enabled = true;
		coll.collider.enabled = true;
	    StopCoroutine("Shoot");
	}
}
