/*
 * Spins its object one full turn about y every 20 seconds in a linear loop, with an engine sound;
 * DestroyWheel sinks it to world y -80 and destroys it four seconds later.
 */
using UnityEngine;
using System.Collections;

public class M1_Wheel : MonoBehaviour 
{
	void Start () 
	{
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_PlatformEngine);
		iTween.RotateBy(gameObject, iTween.Hash("y", 1, "time", 20, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	}
	
	public void DestroyWheel()
	{
		StartCoroutine(DestroyObject());
	}
	
	IEnumerator DestroyObject()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", -80, "time", 2f, "easetype", iTween.EaseType.easeInCubic));
		
		yield return new WaitForSeconds(4);
		Destroy(gameObject);
	}
}
