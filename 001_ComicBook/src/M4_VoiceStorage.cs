/*
 * Awake publishes the instance; before that, Instance logs a warning and returns null. PlaySound
 * adds an AudioSource if one is missing, assigns the clip, applies the voice volume to names
 * containing "v" and starts playback only when nothing is already playing.
 */
using UnityEngine;

public class M4_VoiceStorage : MonoBehaviour {
	
	private static M4_VoiceStorage instance;
	
	public AudioClip v_m4_B0;
	public AudioClip v_m4_B1;
	public AudioClip v_m4_G0;
	public AudioClip v_m4_G1;
	public AudioClip v_m4_G2;
	public AudioClip v_m4_R0;
	public AudioClip v_m4_R1;
	public AudioClip v_m4_R2;
	public AudioClip [] sentences;
	void Awake()
	{
		instance = this;
	}
	
	public static M4_VoiceStorage Instance 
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
	
	public void PlaySound(GameObject go, AudioClip eff)
	{
		if (go.audio == null)
		{
			go.AddComponent<AudioSource>();
		}
		go.audio.clip = eff;
		// Only objects whose name contains a "v" or "V" get the voice volume.
		if(go.name.ToLower().Contains("v"))
		{
			go.audio.volume = SaveManager.Instance.VoiceVolume;
		}
		if (!go.audio.isPlaying)
		{
		    go.audio.Play();
		}
	}
}
