using UnityEngine;

/// <summary>
/// Holds the voice clips of the third mission and plays them on a given object.
/// </summary>
public class M3_VoiceStorage : MonoBehaviour {
	
	private static M3_VoiceStorage instance;
	
	public AudioClip v_m3_B0;
	public AudioClip v_m3_G0;
	public AudioClip v_m3_G1;
	void Awake()
	{
		instance = this;
	}
	
	public static M3_VoiceStorage Instance 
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
		// Only objects whose name contains a "v" or "V" get the voice volume, and "SoundVoices" does.
		if(go.name.ToLower().Contains("v"))
		{
			go.audio.volume = SaveManager.Instance.VoiceVolume;
		}
		// A clip already playing is not restarted, but its clip is still swapped.
		if (!go.audio.isPlaying)
		{
		    go.audio.Play();
		}
	}
}
