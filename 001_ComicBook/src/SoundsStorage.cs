/*
 * Scene singleton that holds voice clips assigned in the Unity inspector, grouped by region, and
 * plays a clip on a given GameObject.
 */
using UnityEngine;
using System.Collections;

public class SoundsStorage : MonoBehaviour 
{
	private static SoundsStorage instance = null;
	/// <summary>
	/// Returns the component set in Awake; code that runs before that Awake gets null and a logged
	/// warning.
	/// </summary>
	public static SoundsStorage Instance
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

    #region METRO 0
    //VOICES
    //BLUE
    public AudioClip v_m0_B0;
    public AudioClip v_m0_B1;
    public AudioClip v_m0_B2;
    public AudioClip v_m0_B3;
    public AudioClip v_m0_B4;
    //GREEN
    public AudioClip v_m0_G0;
    public AudioClip v_m0_G1;
    public AudioClip v_m0_G2;
    public AudioClip v_m0_G3;
    public AudioClip v_m0_G4;
    public AudioClip v_m0_G5;
    public AudioClip v_m0_G6;
    public AudioClip v_m0_G7;
    public AudioClip v_m0_G8;

    public bool m0;
    #endregion

    #region METRO 1
    //VOICES
    //BLUE
    public AudioClip v_m1_B0;
    public AudioClip v_m1_B1;
    public AudioClip v_m1_B2;
    public AudioClip v_m1_B3;
    public AudioClip v_m1_B4;

    //GREEN
    public AudioClip v_m1_G0;
    public AudioClip v_m1_G1;
    public AudioClip v_m1_G2;
    public AudioClip v_m1_G3;

    public bool m1;
    #endregion

    #region METRO 2
    //VOICES
    //BLUE
    public AudioClip v_m2_B0;
    public AudioClip v_m2_B1;
    public AudioClip v_m2_B2;
    public AudioClip v_m2_B3;
    public AudioClip v_m2_B4;

    //GREEN
    public AudioClip v_m2_G0;
    public AudioClip v_m2_G1;
    public AudioClip v_m2_G2;
    public AudioClip v_m2_G3;
    public AudioClip v_m2_G4;
    public AudioClip v_m2_G5;
    public AudioClip v_m2_G6;

    public bool m2;
    #endregion


    void Awake()
    {
        instance = this;
    }

	/// <summary>
	/// Adds an AudioSource if the object has none, then assigns the clip; Play is called only when
	/// the source is not already playing.
	/// </summary>
	public void PlaySound(GameObject go, AudioClip eff) 
    {
        if (go.audio == null)
            go.AddComponent<AudioSource>();

        go.audio.clip = eff;

        if (!go.audio.isPlaying)
            go.audio.Play();
	}

    /// <summary>
    /// Coroutine that waits timer seconds, then removes the AudioSource only if the object still
    /// exists and has an iTween component. Component.name is the owning GameObject's name, so the
    /// check excludes objects named "iAudio".
    /// </summary>
    IEnumerator RemoveAudioSourceComponent(GameObject go, float timer)
    {
        yield return new WaitForSeconds(timer);

        if (go != null && go.GetComponent<iTween>() != null && go.GetComponent<iTween>().name != "iAudio")
            Destroy(go.GetComponent<AudioSource>());
    }
}
