/*
 * Gives the rocket 20 hits. Each meteor contact plays a hit sound, shakes the camera and costs 10
 * points. The twentieth raises the mission's fail flag, and earlier hits play one of three random
 * warning voices.
 */
using UnityEngine;

public class M0_RTrigger : MonoBehaviour {

	private int life = 20;

	public float lifeProc
	{
		// Integer math runs before the float conversion: a life of 19 gives 1900/20 = 95.
		get { return life * 100 / 20; }
	}
	
	void OnTriggerEnter(Collider colider)
	{
		EffectsSoundsStorage.Instance.PlaySound( gameObject , EffectsSoundsStorage.Instance.eff_MeteorHit ); //Put sound when colide w/ a meteor
		iTween.ShakeRotation(Camera.main.gameObject, new Vector3(0f, 0f, 1f), 1f);
		life--;
		PlayerStats.getInstance().points-=10;
		if (life == 0) 
		{
			DataMissions.Instance.isFaillingM0= true;
		}
		else
		{
			AtentionVoice();
		}
	}

	private void AtentionVoice()
	{
		int num = Random.Range(0, 3);
		if ( num == 0 )			EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("SOUNDS/Voices"), M0_VoiceStorage.Instance.v_m0_G4 );
		else if ( num == 1 )	EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("SOUNDS/Voices"), M0_VoiceStorage.Instance.v_m0_G5 );
		else					EffectsSoundsStorage.Instance.PlaySound( GameObject.Find("SOUNDS/Voices"), M0_VoiceStorage.Instance.v_m0_G6 );
	}
}
