/*
 * Attaches an idle particle effect one unit below the hologram and parents it to the hologram.
 * DestroyHologram plays a teleport effect, lifts the object 5 units over one second, then destroys
 * it.
 */
using UnityEngine;
using System.Collections;

public class M1_Hologram : MonoBehaviour 
{
	Transform eff;

	void Start () 
	{
		eff = ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.idleEffect, transform.position - new Vector3(0f, 1f, 0f));
		eff.parent = transform;
	}

	public void DestroyHologram ()
	{
		StartCoroutine(DestroyObject());
	}

	private IEnumerator DestroyObject()
	{
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
		iTween.MoveBy(gameObject, iTween.Hash("y", 5, "time", 1f));
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}
