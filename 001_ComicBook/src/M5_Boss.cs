/*
 * While DataMissions.isInBossRay is set, the boss faces the active character and fires in cycles;
 * otherwise it plays its idle animation and idle sound. Start adds the AudioSource that the idle
 * branch uses.
 */
using UnityEngine;
using System.Collections;

public class M5_Boss : MonoBehaviour 
{
	private bool isShooting;
	
	void Start ()
	{
		gameObject.AddComponent<AudioSource>();
	}
	
	void LateUpdate ()
	{
		if(DataMissions.Instance.isInBossRay)
		{			
			Vector3 dir = DataMissions.Instance.activCharacter.transform.position - transform.position;
        	Quaternion rotation = Quaternion.LookRotation(dir, Vector3.up);
			// Keeping only the y and w parts drops pitch and roll, so the boss turns about the
			// vertical axis only.
			rotation = new Quaternion(0,rotation.y,0,rotation.w);
            transform.rotation = rotation;
			if(!isShooting)
				StartCoroutine(Shoot());
		}
		else
		{
			Anim("Idle");
			if(audio.clip != EffectsSoundsStorage.Instance.eff_BossIdle)
			{
				audio.clip = EffectsSoundsStorage.Instance.eff_BossIdle;
				if (!audio.isPlaying)
				{
				    audio.Play();
				}
			}
		}
	}
	
	IEnumerator Shoot()
	{
		EffectsSoundsStorage.Instance.PlaySound(gameObject,EffectsSoundsStorage.Instance.eff_BossAttack);
		// isShooting blocks new cycles until this one ends: a 2 s windup, the Shoot animation, 0.1
		// s, a bullet effect at the BossTarget object, then 4 s, about 6.1 s per shot.
		isShooting = true;
		Anim("IdleShoot");
		yield return new WaitForSeconds(2);
		Anim("Shoot",false);
		yield return new WaitForSeconds(0.1f);
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.bossBullet,GameObject.FindWithTag("BossTarget").transform.position);
		yield return new WaitForSeconds(4);
		isShooting = false;
	}
	
	private void Anim(string anim,bool reverse)
	{
		// Reverse sets the clip to run backwards from its end; forward sets it to start at 0.
		if(reverse)
		{
			animation[anim].speed = -1.0f;			
			animation[anim].time = animation[anim].length;
		}
		else
		{
			animation[anim].speed = 1.0f;
			animation[anim].time = 0.0f;
		}
		Anim(anim);
	}
	
	private void Anim(string anim)
	{
		// Returning while the clip plays keeps per-frame calls such as Anim("Idle") from
		// restarting it; CrossFade with time 0 switches at once.
		if(animation.IsPlaying(anim))
			return;
		animation.clip = animation[anim].clip;
		animation.CrossFade(anim,0.0f);
	}
	
	private void Anim(string anim, WrapMode wm)
	{
		animation[anim].clip.wrapMode = wm;
		Anim(anim);
	}
	
	private Quaternion LookAtChar()
	{
		Vector3 dir = DataMissions.Instance.activCharacter.transform.position - transform.position;
	    Quaternion rotation = Quaternion.LookRotation(dir, Vector3.up);
		rotation = new Quaternion(0,rotation.y,0,rotation.w);
		return rotation;
	}
}
