/*
 * Drains a battery's energy bar, the y scale of child b_energy, while isStealing is set from
 * outside, and regenerates it otherwise. When DataMissions.isStealingEnergy is false, the drain
 * sound is muted and isStealing is cleared. An empty bar scores once.
 */
using UnityEngine;

public class M5_BateryEnergy : MonoBehaviour {
	
	private GameObject energy;
	private GameObject glass;
	public bool isStealing = false;
	
	private InGameMenu menuRef;
	
	/// <summary>
	/// These are per-frame steps not scaled by time: from 0.43, a full drain takes 615 frames (0.43
	/// / 0.0007 ≈ 614.3).
	/// </summary>
	private float stealEnergy = 0.0007f; 
	private float regenerateEnergy = 0.0001f;
	
	void Start ()
	{
		energy = transform.FindChild("b_energy").gameObject;
		glass = transform.FindChild("b_glass").gameObject;
		menuRef = GameObject.Find("InGameMenuRoot").GetComponent<InGameMenu>();
	}
	
	void LateUpdate ()
	{
		if(menuRef.MenuState == 1) return;
		if(energy.transform.localScale.y <= 0)
		{
			EnergyEmpty();
			return;
		}
		if(isStealing)
		{
			if(energy.transform.localScale.y > 0)
			{
				energy.transform.localScale  -= new Vector3(0, stealEnergy ,0);
				PlaySound(EffectsSoundsStorage.Instance.eff_DrainingBattery);
				audio.loop = true;
				audio.volume = SaveManager.Instance.EffectVolume;
			}
		}
		
		if(!DataMissions.Instance.isStealingEnergy)
		{
			if(audio != null)
			{
				audio.volume = 0f;
			}
			
			isStealing = false;
			if(energy.transform.localScale.y <= 0.43f)
			{
				energy.transform.localScale += new Vector3(0,regenerateEnergy,0);
			}
		}
	}
	
	private void EnergyEmpty()
	{
		PlayerStats.getInstance().points += 25;
		PlaySound(EffectsSoundsStorage.Instance.eff_PowerDownEnergy);
		audio.loop = false;
		DataMissions.Instance.countEmptyBateries++;
		iTween.MoveTo(glass,iTween.Hash("y",-0.6f,"time",1f,"islocal",true));		
		// Removing the component stops LateUpdate, so points and countEmptyBateries rise once per
		// battery.
		Destroy(this);
	}
	
	private void PlaySound(AudioClip sound)
	{
		if (audio == null)
		{
			gameObject.AddComponent<AudioSource>();
		}
		// The clip is only set when it changes, so per-frame calls do not restart it.
		if(audio.clip != sound)
		{
			audio.clip = sound;
			if (!audio.isPlaying)
			{
			    audio.Play();
			}
		}
			
	}
}
