using UnityEngine;

/// <summary>
/// Voice clip holder for mission 5, reached through a static set in Awake.
/// </summary>
public class M5_VoiceStorage : MonoBehaviour {
    private static M5_VoiceStorage instance;
    
	public AudioClip v_m5_B0, v_m5_B1, v_m5_B2, v_m5_B3, v_m5_B4;
	public AudioClip v_m5_G0, v_m5_G1, v_m5_G2, v_m5_G3, v_m5_G4;
	public AudioClip v_m5_R0, v_m5_R1;

    private void Awake() {
        instance = this;
    }
    
    public static M5_VoiceStorage Instance 
    { 
        get { 
		if (instance == null) Debug.LogWarning("Awake was not called yet!!!");		
		return instance;
	    } 
    }
    
    public void PlaySound (GameObject go, AudioClip eff) {
        // Adds an AudioSource on demand. Only objects whose name contains "v" or "V" get the voice
        // volume. A clip already playing is not restarted, but its clip is replaced.
        if (go.audio == null) { go.AddComponent<AudioSource>();  }
		go.audio.clip = eff;
		if(go.name.ToLower().Contains("v")) go.audio.volume = SaveManager.Instance.VoiceVolume;
		if(!go.audio.isPlaying) go.audio.Play();
    }
}
