/*
 * Singleton holding this mission's voice clips; Instance returns the component set in Awake, or
 * logs a warning and returns null if Awake has not run yet. PlaySound gives the target an
 * AudioSource when it has none, sets the clip, and calls Play only when that source is not already
 * playing.
 */
using UnityEngine;

public class M2_VoiceStorage : MonoBehaviour {
	//singleton
	public static M2_VoiceStorage Instance{
		get{
			if(instance == null) {
				Debug.LogWarning("Awake was not called yet!!!");
			}
			return instance;
		}
	}
	
	public AudioClip v_m2_B0;
	public AudioClip v_m2_B1;
	public AudioClip v_m2_B2;
	public AudioClip v_m2_B3;
	public AudioClip v_m2_B4;
	public AudioClip v_m2_B5;
	public AudioClip v_m2_B6;
	public AudioClip v_m2_G0;
	public AudioClip v_m2_G1;
	public AudioClip v_m2_G2;
	public AudioClip v_m2_G3;
	public AudioClip v_m2_G4;
	public AudioClip v_m2_G5;
	public AudioClip v_m2_G6;

	//init
	void Awake() {
		instance = this;
	}
	
	private static M2_VoiceStorage instance;
	
	public void PlaySound(GameObject go, AudioClip eff)
	{
		if(go.audio == null)
			go.AddComponent<AudioSource>();

		go.audio.clip = eff;
		
		// Voice volume applies only when the object's name contains a "v" or "V".
		if(go.name.ToLower().Contains("v"))
			go.audio.volume = SaveManager.Instance.VoiceVolume;
		
		if(!go.audio.isPlaying)
		{
			go.audio.Play();
		}
	}
}
