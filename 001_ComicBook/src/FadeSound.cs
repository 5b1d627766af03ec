/*
 * Manages the volume of every active AudioSource found in the scene. Start mutes them all and
 * subscribes updateVolume to SaveManager's SettingsChangeDelegates, which OnDestroy undoes. The
 * no-argument FadeIn uses iTween to raise sources tagged sBackground, sVoice or sEffect to their
 * saved volume, and CompleteFade then snaps each source to its level. The other FadeIn and FadeOut
 * overloads tween to a given volume. The fadeing flag keeps updateVolume from overwriting volumes
 * while the tagged fade runs.
 */
using UnityEngine;

public class FadeSound : MonoBehaviour {

	public static FadeSound Instance;
	/// <summary>
	/// Set only by the no-argument FadeIn and cleared by the first CompleteFade, so one finished
	/// tween reopens updateVolume for all sources.
	/// </summary>
	bool fadeing = false;
	
	void Awake(){ Instance = this; }
	
	// The scene's sources go with it, so updateVolume no longer listens for settings changes.
	void OnDestroy(){ SaveManager.Instance.SettingsChangeDelegates -= updateVolume; }
	
	void Start () {
		SaveManager.Instance.SettingsChangeDelegates += updateVolume;

		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			// Everything starts silent until a FadeIn raises it.
			audioSorce.volume = 0;
        }
	}
	
	public void FadeOut(){
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			if (audioSorce.audio != null){
				// Each tween is named iAudio and brings its source to 0 over one second.
				iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", 0, "time", 1.0f));
			}
		}
	}
	
	public void FadeOut(float volume){
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", volume, "time", 1.5f));
		}
	}
	
	public void FadeOut(float volume, float time){
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", volume, "time", time));
		}
	}
	
	public void FadeIn(){
		fadeing = true;
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			if (audioSorce.audio != null){
				// Only these three tags are raised; sources with any other tag stay at whatever
				// volume they have, such as the 0 set in Start.
				if (audioSorce.gameObject.tag == "sBackground"){
					// When the tween completes, iTween calls CompleteFade on this object and
					// passes it the source.
					iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", SaveManager.Instance.BackgroundVolume, "time", 1.0F, "oncomplete", "CompleteFade", "oncompleteparams",  audioSorce, "oncompletetarget", gameObject));
				}else if (audioSorce.gameObject.tag == "sVoice"){
					iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", SaveManager.Instance.VoiceVolume, "time", 1.0F, "oncomplete", "CompleteFade", "oncompleteparams",  audioSorce, "oncompletetarget", gameObject));
				}else if (audioSorce.gameObject.tag == "sEffect"){
					iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", SaveManager.Instance.EffectVolume, "time", 1.0F, "oncomplete", "CompleteFade", "oncompleteparams",  audioSorce, "oncompletetarget", gameObject));
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the exact saved level at the end of the tween, so a settings change made while fadeing
	/// was true still takes effect.
	/// </summary>
	void CompleteFade(AudioSource sound ){
		fadeing = false;
		if (sound.gameObject.tag == "sBackground"){
			sound.volume = SaveManager.Instance.BackgroundVolume;
		}else if (sound.gameObject.tag == "sVoice"){
			sound.volume = SaveManager.Instance.VoiceVolume;
		}else if (sound.gameObject.tag == "sEffect"){
			sound.volume = SaveManager.Instance.EffectVolume;
		}
	}
	
	void updateVolume(){
		if (!fadeing){
			AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			foreach (AudioSource audioSorce in allSounds) {
				if (audioSorce.gameObject.tag == "sBackground"){
					audioSorce.volume = SaveManager.Instance.BackgroundVolume;
				}else if (audioSorce.gameObject.tag == "sVoice"){
					audioSorce.volume = SaveManager.Instance.VoiceVolume;
				}else if (audioSorce.gameObject.tag == "sEffect"){
					audioSorce.volume = SaveManager.Instance.EffectVolume;
				}
			}
		}
	}
	
	public void FadeIn(float volume){
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			// These overloads pick the background by object name rather than by tag, and they do
			// not set fadeing. The object named Background goes to the saved background level and
			// every other source goes to volume.
			if (audioSorce.gameObject.name == "Background"){
				iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", SaveManager.Instance.BackgroundVolume, "time", 1.5f));
			}else{
				iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", volume, "time", 1.5f));
			}
		}
	}
	
	public void FadeIn(float volume, float time){
		AudioSource[] allSounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		foreach (AudioSource audioSorce in allSounds) {
			if (audioSorce.gameObject.name == "Background"){
				iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", SaveManager.Instance.BackgroundVolume, "time", time));
			}else{
				iTween.AudioTo(audioSorce.gameObject, iTween.Hash("name", "iAudio" ,"audiosource", audioSorce, "volume", volume, "time", time));
			}
		}
	}
}
