using UnityEngine;

public class M1_VoiceStorage : MonoBehaviour 
{
	private static M1_VoiceStorage instance; 

	/// <summary>
	/// Valid only after Awake has run; before that it logs a warning and returns null.
	/// </summary>
	public static M1_VoiceStorage Instance 
	{ 
		get 
		{ 
			if (instance == null) 
			{ 
				Debug.LogWarning("Awake was not called yet!!!"); 
			} 
			return instance; 
		} 
	} 

	void Awake () 
	{ 
		instance = this; 
	}
	
	public AudioClip v_m1_B0;
	public AudioClip v_m1_B1;
	public AudioClip v_m1_B2;
	public AudioClip v_m1_B3;
	public AudioClip v_m1_B4;
	public AudioClip v_m1_B5;
	public AudioClip v_m1_B6;
	
	public AudioClip v_m1_G0;
	public AudioClip v_m1_G1;
	public AudioClip v_m1_G2;
	public AudioClip v_m1_G3;
	public AudioClip v_m1_G4;
	public AudioClip v_m1_G5;
	
	public void PlaySound(GameObject go, AudioClip eff)
	{
		if(go.audio == null)
		{
			go.AddComponent<AudioSource>();
		}
		
		go.audio.clip = eff;
		
		// The voice volume setting is applied only when the object's name contains a "v" or "V";
		// other objects keep their current volume.
		if(go.name.ToLower().Contains("v"))
		{
			go.audio.volume = SaveManager.Instance.VoiceVolume;
		}
		
		// A clip that is already playing is not restarted, though its clip is swapped.
		if(!go.audio.isPlaying)
		{
			go.audio.Play();
		}
	}
}
