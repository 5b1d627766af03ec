/*
 * Holds the mission 0 voice clips in a singleton set in Awake and plays a clip on any object,
 * adding an AudioSource when the object lacks one.
 */
using UnityEngine;
using System.Collections;

public class M0_VoiceStorage : MonoBehaviour 
{
	
	private static M0_VoiceStorage instance;
	
	public AudioClip v_m0_B0;
	public AudioClip v_m0_B1;
	public AudioClip v_m0_B2;
	public AudioClip v_m0_B3;
	public AudioClip v_m0_B4;
	
	public AudioClip v_m0_G0;
	public AudioClip v_m0_G1;
	public AudioClip v_m0_G2;
	public AudioClip v_m0_G3;
	
	public AudioClip v_m0_G4;
	public AudioClip v_m0_G5;
	public AudioClip v_m0_G6;
	
	public AudioClip v_m0_G7;
	public AudioClip v_m0_G8;
	
	private void Awake()
	{
		instance = this; 	
	}
	
	public static M0_VoiceStorage Instance
	{
		get
		{
			if(instance == null)
			{
				Debug.LogWarning("Awake was not called yet!!!");
			}
			return instance;
		}
	}
	
	public void PlaySound(GameObject go, AudioClip eff)
	{
		if(go.audio == null)
		{
			go.AddComponent<AudioSource>();
		}
			go.audio.clip = eff;
		// Play is only called when the source is idle.
		if(!go.audio.isPlaying)
		{
			go.audio.Play();	
		}
	}

	IEnumerator RemoveAudioSourceComponent(GameObject go, float timer)
	{
		yield return new WaitForSeconds(timer);

		// After the delay, the AudioSource is removed only if the object still exists and carries
		// an iTween component not named "iAudio".
		if((go != null) && (go.GetComponent<iTween>() != null) && (go.GetComponent<iTween>().name != "iAudio"))
		{
			Destroy(go.GetComponent<AudioSource>());
		}
	}
}
