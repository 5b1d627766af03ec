/*
 * Runs one mission scene. Start builds the puzzle plates and buttons and fills the help label,
 * then either plays the intro cutscene or, when DataMissions says it has been seen, sets the
 * characters up directly. LateUpdate polls shared DataMissions flags each frame: it starts Done
 * once both teleport flags are true, and it starts Outro whenever outroTriggerM2 is set. The
 * cutscenes drive camera, characters, voices and effects through the PlayerMethods,
 * M2_VoiceStorage, EffectsSoundsStorage and ParticlesEffects singletons, with waits often derived
 * from clip lengths.
 */
using UnityEngine;
using System.Collections;


public class M2_Script : MonoBehaviour
{
	public AudioClip M2_StartSound;
	public AudioClip M2_BackSound;
	
	private GameObject Boy;
	private GameObject Girl;
	
	private bool isDone = false;
	
	void Start()
	{
		InitTask();
		ResolutionBugFix();
		
		// introM2 is set only at the end of Intro, so reloading this scene after a finished intro
		// goes straight to InitChars, while an interrupted intro leaves it false and plays again.
		if(!DataMissions.Instance.introM2)
			StartCoroutine(Intro());
		else
			InitChars();
		
		HelpTask();
		
	}
	
	void HelpTask()
	{
		// The task index is the scene name past its first eight characters, e.g. a scene named
		// "mission_2" gives Substring(8) = "2" and task 2; a tail that is not an integer makes
		// Convert.ToInt32 throw. The file read is XMLPath + language + "-" + softName + ".xml".
		GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<ALVITIA.Apex.ColdGUI.GUILabel>().Text = "          " + HandlingXML.ReadFromXML(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" + DataMissions.Instance.softName + ".xml", "/language/task_missions/task", System.Convert.ToInt32(Application.loadedLevelName.Substring(8)));
	}
	
	void ResolutionBugFix()
	{
		// Turning the GUIRoot component off and on again makes Unity run its OnDisable and then
		// its OnEnable within this frame.
		GameObject.Find("InGameMenuRoot").GetComponent<ALVITIA.Apex.ColdGUI.GUIRoot>().enabled = false;
		GameObject.Find("InGameMenuRoot").GetComponent<ALVITIA.Apex.ColdGUI.GUIRoot>().enabled = true;
	}
	
	/// <summary>
	/// Reaches the same end state as the last steps of Intro: background music, idle characters,
	/// bracer off, gameplay camera and character switch. It adds a fade out, and it does not hide
	/// or restore the mission GUI.
	/// </summary>
	void InitChars()
	{
		GameObject.Find("SOUNDS/Background").audio.clip = M2_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		Boy = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		PlayerMethods.Instance.SetBracer(false);
		
		PlayerMethods.Instance.SetCamera(true);
		
		CharacterManager.Instance.SwitchCharacter();
		
		Utils.Fade(Utils.States.Out);
	}
	
	void InitTask()
	{
		GameObject plate, lights;
		int r1, r2;
		
		Randomizer text = new Randomizer(1, 9);
		Randomizer color = new Randomizer(0, 3);
		
		// Layer 2 is Unity's built-in Ignore Raycast layer, so every active object whose name
		// contains "lamp" stops blocking raycasts.
		foreach(GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			if(go.name.Contains("lamp"))
				go.gameObject.layer = 2;
		}
		
		// Seven plates, plate_0 to plate_6, are stacked at y = 3.5 * i, e.g. plate_4 at y = 14;
		// only plates 1 to 5 get puzzle buttons.
		for(int i = 0; i < 7; i++)
		{
			plate = GameObject.Find("M2/plate_" + i);
			lights = GameObject.Find("Lights/plate_" + i);
			
			// The light group is reparented under its plate before the plate moves, so it follows
			// the position change on the next line.
			lights.name = "lights";
			lights.transform.parent = plate.transform;
			
			plate.transform.position = new Vector3(plate.transform.position.x, 3.5f * i, plate.transform.position.z);
			
			if(i > 0 && i < 6)
			{
				// One text index per plate is shared by its four buttons, while each button draws
				// its own color index. The texture is "m2_" + text + color, e.g. text 4 and color
				// 2 load resource "m2_42"; a missing resource makes the as-cast yield null.
				r1 = text.getRandom();
				
				for(int j = 0; j < 4; j++)
				{
					r2 = color.getRandom();
					
					plate.transform.FindChild("simond/simond_btn_" + j).gameObject.AddComponent<M2_Buttons>();
					plate.transform.FindChild("simond/simond_btn_" + j + "/text").renderer.material.mainTexture = Resources.Load("m2_" + r1 + r2) as Texture2D;
				}
				color.reset();
			}
		}
	}
	
	void LateUpdate()
	{
		// isDone is set at the top of Done before its first yield, so Done starts only once even
		// though both flags stay true on later frames.
		if(!isDone && DataMissions.Instance.isInTeleportOne && DataMissions.Instance.isInTeleportTwo)
			StartCoroutine(Done());
		
		// Outro clears outroTriggerM2 before its first yield, so each time the flag is set exactly
		// one Outro starts.
		if(DataMissions.Instance.outroTriggerM2)
			StartCoroutine(Outro());
	}
	
	/// <summary>
	/// The mission GUI and menu stay off for the whole cutscene and are restored only after its
	/// last step.
	/// </summary>
	IEnumerator Intro()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		GameObject.Find("SOUNDS/Background").audio.clip = M2_StartSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_0"));
		
		Boy = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
		
		PlayerMethods.Instance.SetBracer(false);
		
		yield return new WaitForSeconds(0.5f);
		
		M2_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G0);
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B0);
		FadeSound.Instance.FadeIn();
		
		// Waits only for the length of G0, although B0 started in the same frame.
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_G0.length);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_1"));
		
		M2_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G1);
		
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		
		yield return new WaitForSeconds(1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		yield return new WaitForSeconds(1f);
		
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B1);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		yield return new WaitForSeconds(1.5f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_4"));
		
		// Together with the 1.5s wait above, this makes the total time since B1 started equal to
		// the length of B1.
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_B1.length - 1.5f);
		
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B2);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_5"));
		
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_B2.length);
		
		M2_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G2);
		
		PlayerMethods.Instance.AnimateGO(Girl, "Talking", WrapMode.Loop);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		yield return new WaitForSeconds(2f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_6"));
		
		yield return new WaitForSeconds(2f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_7"));
		
		// The two 2s waits above plus G2.length - 4 add up to the length of G2.
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_G2.length - 4f);
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		GameObject.Find("SOUNDS/Background").audio.clip = M2_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		PlayerMethods.Instance.SetCamera(true);
		
		CharacterManager.Instance.SwitchCharacter();
		
		DataMissions.Instance.introM2 = true;
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	/// <summary>
	/// Closes the mission with a cutscene: it removes player control from the active character,
	/// walks both characters to marks, gives the boy the bracer and the girl the belt, plays the
	/// shot at pushBox_shot and the closing dialogue, then places both at boy_3 and girl_3.
	/// </summary>
	IEnumerator Outro()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		DataMissions.Instance.outroTriggerM2 = false;
		
		Utils.Fade(Utils.States.In);
		
		// Characters and camera are moved only after this 2s, while the screen fade runs.
		yield return new WaitForSeconds(2f);
		
		GameObject.Find("SOUNDS/Background").audio.clip = M2_StartSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		// Removing these components stops player input from moving the active character during the
		// cutscene. CharacterController is a Collider, so this can leave the character with no
		// collider, which is handled at the end.
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Motor>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Controller>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Animator>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<CharacterController>());
		
		PlayerMethods.Instance.SetCamera(false);
		
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_1"));
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_1"));
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_8"));
		
		Utils.Fade(Utils.States.Out);
		
		PlayerMethods.Instance.AnimateGO(Boy, "WalkForward", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "WalkForward", WrapMode.Loop);
		
		// The 5s move duration matches the 5s wait below, after which both characters switch to
		// Idle.
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_2"), 5f);
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_2"), 5f);
		
		yield return new WaitForSeconds(5f);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_9"), 3f);
		
		GameObject.Find("OtherParticleEff/LightingBolt_boy").GetComponent<LightningBolt>().enabled = true;
		EffectsSoundsStorage.Instance.PlaySound(GameObject.Find("OtherParticleEff/LightingBolt_boy"), EffectsSoundsStorage.Instance.eff_Laser);
		
		yield return new WaitForSeconds(3f);

		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, Boy.transform.position);
		
		GameObject.Find("OtherParticleEff/LightingBolt_boy").GetComponent<LightningBolt>().enabled = false;
		
		// The bracer object in the scene is destroyed before SetBracer(true), and the boy's light
		// rises by 50 units over 1s before it is destroyed.
		Destroy(GameObject.Find("NewSkills/bracer"));
		PlayerMethods.Instance.SetBracer(true);
		
		iTween.MoveTo(GameObject.Find("light_boy"), iTween.Hash("y", 50, "time", 1));
		
		GameObject.Find("ParticleEffects/eff_idle_boy").particleEmitter.emit = false;
		
		yield return new WaitForSeconds(1f);
		
		Destroy(GameObject.Find("light_boy"));

		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_10"));
		
		yield return new WaitForSeconds(0.5f);
		
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B4);
		
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_B4.length);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_11"), 1f);
		
		PlayerMethods.Instance.AnimateGO(Boy, "StartShoot", WrapMode.Once);
		// AnimateGO made StartShoot the default clip, so this waits for its length.
		yield return new WaitForSeconds(Boy.animation.clip.length);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Shoot", WrapMode.Loop);
		
		// GameObject.Find returns only active objects, so this depends on an object named Bracer
		// being active by now.
		GameObject.Find("OtherParticleEff/LightingBolt_boy_1").GetComponent<LightningBolt>().fromTarget = GameObject.Find("Bracer").transform;
		GameObject.Find("OtherParticleEff/LightingBolt_boy_1").GetComponent<LightningBolt>().enabled = true;
		EffectsSoundsStorage.Instance.PlaySound(Boy.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_ShootLaser);
		
		// pushBox_shot is the box that M2_PushedBox excludes from the DeathPlatform voice line;
		// here it gets a punch rotation and a move by (-1, 1, -3).
		iTween.PunchRotation(GameObject.Find("pushBox_shot"), iTween.Hash("amount", new Vector3(20, 20, 20)));
		iTween.MoveBy(GameObject.Find("pushBox_shot"), iTween.Hash("amount", new Vector3(-1, 1, -3)));
		
		yield return new WaitForSeconds(0.5f);
		
		GameObject.Find("OtherParticleEff/LightingBolt_boy_1").GetComponent<LightningBolt>().enabled = false;
		
		PlayerMethods.Instance.AnimateGO(Boy, "EndShoot", WrapMode.Once);
		
		yield return new WaitForSeconds(0.5f);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Once);
		
		yield return new WaitForSeconds(1f);
		
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B5);
		
		// Adds 120 degrees to the boy's world yaw; the girl is later turned by -90 degrees in
		// local space.
		Boy.transform.eulerAngles += new Vector3(0, 120f, 0);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_10"));
		
		Destroy(GameObject.Find("light_girl"));
		Destroy(GameObject.Find("eff_idle_girl"));
		Destroy(GameObject.Find("NewSkills/belt"));
		
		PlayerMethods.Instance.SetBelt();
		
		// IsInvisible stays true until just after the girl's ActivateWeapon clip and the
		// invisibility sound.
		PlayerMethods.Instance.IsInvisible = true;
		
		Girl.transform.localEulerAngles += new Vector3(0, -90f, 0);
		
		yield return new WaitForSeconds(1.5f);
		
		M2_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G6);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_12"));
		
		yield return new WaitForSeconds(1.5f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_13"), 1f);
		
		PlayerMethods.Instance.AnimateGO(Girl, "ActivateWeapon", WrapMode.Once);
		yield return new WaitForSeconds(Girl.animation.clip.length);
		
		EffectsSoundsStorage.Instance.PlaySound(Girl.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_Invisible);

		PlayerMethods.Instance.IsInvisible = false;
		
		yield return new WaitForSeconds(0.2f);
		
		PlayerMethods.Instance.AnimateGO(Girl, "Talking", WrapMode.Loop);
		
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_G6.length - 2.5f);
		
		M2_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B6);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_10"));
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking", WrapMode.Loop);
		
		yield return new WaitForSeconds(M2_VoiceStorage.Instance.v_m2_B6.length);
		
		Utils.Fade(Utils.States.In);
		
		yield return new WaitForSeconds(2f);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_3"));
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_3"));
		
		// Only the active character lost its CharacterController, so each character gets a
		// BoxCollider only when it has no collider left.
		if(Boy.collider == null)
			Boy.AddComponent<BoxCollider>();
		
		if(Girl.collider == null)
			Girl.AddComponent<BoxCollider>();
		
		Utils.Fade(Utils.States.Out);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_14"));
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	/// <summary>
	/// Started once from LateUpdate. It plays the teleport sound on this object, brightens both
	/// teleporter lights, fades to white and loads mission_3, and it re-enables the GUI just before
	/// the load.
	/// </summary>
	IEnumerator Done()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Teleport);
		
		isDone = true;
		
		yield return new WaitForSeconds(0.5f);
		
		// Both tweens start from TeleporterOne's current values and set both lights through the
		// onUpdate callbacks, raising intensity to 8 and range to 600 over 1s.
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity, 
												"to", 8, 
												"time", 1, 
												"onUpdate", "ChangeLightIntensity"));
		
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().range, 
												"to", 600, 
												"time", 1, 
												"onUpdate", "ChangeLightRange"));
		
		// Counting the 0.5s already waited, this ends when the length of this object's audio clip
		// has passed.
		yield return new WaitForSeconds(gameObject.audio.clip.length - 0.5f);
		
		FadeScreen.Instance.FadeIn(string.Empty, "white");
		FadeSound.Instance.FadeOut();
		
		yield return new WaitForSeconds(2f);
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		
		Application.LoadLevel("mission_3");
	}
	
	/// <summary>
	/// iTween calls this by name on every tween update with the current value, and both lights are
	/// looked up by path on each call.
	/// </summary>
	void ChangeLightIntensity(float value)
	{
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().intensity = value;
	}
	
	void ChangeLightRange(float value)
	{
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().range = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().range = value;
	}
}
