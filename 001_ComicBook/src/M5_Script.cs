/*
 * Runs mission 5 as a series of timed scenes driven by shared DataMissions flags. Start builds the
 * level: it spawns the Boy and Girl, attaches behaviours to the scanner laser, the boss and four
 * batteries, and then either plays the pillar collapse or, if the middle cut scene is already
 * done, jumps straight to the post-intro layout. LateUpdate then polls the flags every frame and
 * starts the matching coroutine: Intro for the dialogue with Rusty, CutScene once four batteries
 * are empty, Done for the ending and Fail for a restart. Each of these coroutines clears or resets
 * its own flag before its first yield, so each raise starts it once.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using ALVITIA.Apex.ColdGUI;

public class M5_Script : MonoBehaviour {
	public AudioClip M5_IntroSound;
	public AudioClip M5_BackSound;
	public AudioClip M5_FightSound;
	public AudioClip M5_DoneSound;
	
    private GameObject	Boy;
	private GameObject	Girl;
	private GameObject 	Boss;
	private GameObject 	Rusty;
	
	private void Start() {
		InitMachine();
		InitChars();
		
		// Intro sets isMiddleCutSceneDoneM5 when it finishes, so a load of this level with the
		// flag already set skips the pillar collapse and uses the layout Intro would have left.
		if(!DataMissions.Instance.isMiddleCutSceneDoneM5) StartCoroutine(InitPillers());
		else InitMiddleScene();
		
		InitBateries();
		HelpTask();
	}
	
	void HelpTask () {
		// The task text is looked up by index in a per-language XML file. The index is the level
		// name after its first eight characters: "mission_5" gives "5", so task 5. A name shorter
		// than eight characters makes Substring throw, and a name of exactly eight gives an empty
		// string, which ToInt32 rejects.
		GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<GUILabel>().Text = 
			"          "+ 
			HandlingXML.ReadFromXML(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" + DataMissions.Instance.softName +".xml", "/language/task_missions/task", System.Convert.ToInt32(Application.loadedLevelName.Substring(8)));
	}
	
	private void InitChars() {
		GameObject.Find("SOUNDS/Background").audio.clip = M5_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		// The players spawn at the boy_0 and girl_0 markers. The boss gets M5_Boss here, and
		// CutScene removes it again before the scripted destruction.
		Boy = PlayerMethods.Instance.InitBoy(GameObject.Find ("boy_0").transform);
	    Girl = PlayerMethods.Instance.InitGirl(GameObject.Find ("girl_0").transform);
		Boss = GameObject.Find("M5_Boss"); Boss.AddComponent<M5_Boss>();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.SetBracer();
		PlayerMethods.Instance.SetBelt();
		
		// A zero local rotation aligns each character with its parent's rotation, whatever the
		// spawn marker's orientation.
		Boy.transform.localEulerAngles = Vector3.zero;
        Girl.transform.localEulerAngles = Vector3.zero;
		
		PlayerMethods.Instance.SetCamera(true);
		// The Girl is the controlled character when the level opens.
		CharacterManager.Instance.SwitchCharacter (CharacterManager.Character.Girl);
		
		FadeScreen.Instance.FadeOut(string.Empty, "white");
		FadeSound.Instance.FadeIn();
	}
	
	/// <summary>
	/// Puts the players at boy_1 and girl_1, where Intro leaves them, and removes the six pillars,
	/// the cut-scene trigger and the barrier objects, so play starts directly at the fight.
	/// </summary>
	private void InitMiddleScene() {
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_1"));
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_1"));
		
		// The names piller_0 to piller_5 are the same six pillars that InitPillers gives
		// M5_LaserBoxTarget.
		for(int i = 0; i < 6; i++) Destroy (GameObject.Find("piller_"+i));
		Destroy(GameObject.Find("CutSceneTrigger"));
		
		DestroyDoNotPass();
	}
	
	private void InitMachine() {
		GameObject.Find("M5/machine/scanner/laser").AddComponent<M5_MachineLaser>();
	}
	
	/// <summary>
	/// Player control and the in-game menu stay off for the full length of the level animation.
	/// Only after it ends do the six pillars receive M5_LaserBoxTarget.
	/// </summary>
	private IEnumerator InitPillers() {
		GameObject.Find("M5").animation.Play();
		CharacterManager.Instance.IsCharacterEnable = false;
		InGameMenu.menuEnabled = false;
		
		tag = "sEffect";
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_CollapsPillers);
		yield return new WaitForSeconds(GameObject.Find("M5").animation.clip.length);
		
		for(int i = 0; i < 6; i++) { GameObject.Find ("piller_"+i).AddComponent<M5_LaserBoxTarget>(); }
		
		CharacterManager.Instance.IsCharacterEnable = true;
		InGameMenu.menuEnabled = true;
	}
	
	private void InitBateries() {
		// The batteries batery_0 to batery_3 are the four that LateUpdate counts when it waits for
		// countEmptyBateries to reach 4.
		for(int i = 0; i < 4; i++) GameObject.Find ("M5/machine/batery_"+i).AddComponent<M5_BateryEnergy>();
	}
	
	private void LateUpdate() {
		if(DataMissions.Instance.introM5) StartCoroutine(Intro());
		if(DataMissions.Instance.countEmptyBateries == 4) StartCoroutine(CutScene());
		// sendScore runs only in the frame the flag is seen, because Done clears isDoneM5 as soon
		// as it starts.
		if(DataMissions.Instance.isDoneM5) { 
			PlayerStats.getInstance().sendScore();
			StartCoroutine(Done()); 
		}
		if(DataMissions.Instance.isFaillingM5) StartCoroutine(Fail());
	}
	
	private IEnumerator Fail () {	
		DataMissions.Instance.isFaillingM5 = false;
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		// There is a two-second pause before the fade and two more before the reload; the GUI and
		// menu are turned back on just before the level loads again.
		yield return new WaitForSeconds(2f);
		Utils.Fade(Utils.States.In);
		
		yield return new WaitForSeconds(2f);
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		
		// countEmptyBateries goes back to 0 so that LateUpdate in the reloaded level does not
		// start CutScene at once. isMiddleCutSceneDoneM5 is left as it is.
		DataMissions.Instance.isInBossRay = false;
		DataMissions.Instance.countEmptyBateries = 0;
		Application.LoadLevel("mission_5");
	}
	
	private IEnumerator Intro() {
		DataMissions.Instance.introM5 = false;
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		PlayerStats.getInstance().points += 30;
		Utils.Fade(Utils.States.In);
		
		// Only the character active at this moment loses its movement, controller, animator and
		// CharacterController components, which takes away player control for the dialogue.
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Motor>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Controller>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Animator>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<CharacterController>());
		
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		
		Rusty = GameObject.Find("Rusty");
		
		yield return new WaitForSeconds(2f);
		
		GameObject.Find("SOUNDS/Background").audio.clip = M5_IntroSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.SetCamera(false);
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_1"));
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_1"));
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		
		// Kinematic bodies keep physics from moving the players while the scripted shots run.
		Boy.rigidbody.isKinematic = true;
		Girl.rigidbody.isKinematic = true;
		
		Utils.Fade(Utils.States.Out);
		
		M5_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M5_VoiceStorage.Instance.v_m5_G0);
		// Close-up shot: the camera sits 2 units up and 2.5 units along the Girl's local forward
		// axis, then turns to face her. The Boy gets the same offset later, and Rusty gets 3 units
		// up.
		Camera.main.transform.position = Girl.transform.TransformPoint(0f,2f,2.5f);
		Camera.main.transform.LookAt(Girl.transform);
		yield return new WaitForSeconds(1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_1"));
		
		// Each voice wait is one second shorter than its clip, so the next shot and line begin
		// during the last second of the previous one.
		yield return new WaitForSeconds(M5_VoiceStorage.Instance.v_m5_G0.length-1f);
		M5_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject,M5_VoiceStorage.Instance.v_m5_B0);
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		Camera.main.transform.position = Boy.transform.TransformPoint(0f,2f,2.5f);
		Camera.main.transform.LookAt(Boy.transform);
		yield return new WaitForSeconds(M5_VoiceStorage.Instance.v_m5_B0.length-1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_0"));
		PlayerMethods.Instance.MoveGOToTarget(Rusty,GameObject.Find("rusty_1"),3f);
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyMove);
		yield return new WaitForSeconds(1f);
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyIdle);
		Rusty.transform.FindChild("root").gameObject.audio.loop = true;
		M5_VoiceStorage.Instance.PlaySound(Rusty,M5_VoiceStorage.Instance.v_m5_R0);
		
		yield return new WaitForSeconds(2f);
		Camera.main.transform.position = Rusty.transform.TransformPoint(0f,3f,2.5f);
		Camera.main.transform.LookAt(Rusty.transform.FindChild("light").transform);
		PlayerMethods.Instance.AnimateGO(Rusty, "All", WrapMode.Loop);
		
		yield return new WaitForSeconds(13f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		// PlaySound set Rusty's clip to v_m5_R0. The waits since it started are 2 + 13 + (length −
		// 15) seconds, which add up to exactly the clip length, so the Boy answers as R0ends. For
		// a 20 s clip this last wait is 5 s.
		yield return new WaitForSeconds(Rusty.audio.clip.length-15f);
		M5_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject,M5_VoiceStorage.Instance.v_m5_B1);
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		Camera.main.transform.position = Boy.transform.TransformPoint(0f,2f,2.5f);
		Camera.main.transform.LookAt(Boy.transform);
		yield return new WaitForSeconds(M5_VoiceStorage.Instance.v_m5_B1.length-1f);
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyIdle);
		M5_VoiceStorage.Instance.PlaySound(Rusty,M5_VoiceStorage.Instance.v_m5_R1);
		
		Camera.main.transform.position = Rusty.transform.TransformPoint(0f,3f,2.5f);
		Camera.main.transform.LookAt(Rusty.transform.FindChild("light").transform);
		PlayerMethods.Instance.AnimateGO(Rusty, "All", WrapMode.Loop);
		
		yield return new WaitForSeconds(4f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		// Rusty's clip is now v_m5_R1, and 4 + (length − 4) again equals its full length before
		// Rusty is moved.
		yield return new WaitForSeconds(Rusty.audio.clip.length-4f);
		PlayerMethods.Instance.MoveGOToTarget(Rusty, GameObject.Find("rusty_2"), 4f);
		
		yield return new WaitForSeconds(4f);
		// The 4 s wait matches the 4 s move to rusty_2, so the Rusty behaviour is added once the
		// move has finished.
		Rusty.AddComponent<Rusty>();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter(CharacterManager.Character.Girl);
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		
		DestroyDoNotPass();
		
		// Setting this flag makes any later Start in this level take InitMiddleScene.
		DataMissions.Instance.isMiddleCutSceneDoneM5 = true;
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		GameObject.Find("SOUNDS/Background").audio.clip = M5_FightSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
	}
	
	/// <summary>
	/// Shared by InitMiddleScene and the end of Intro, so both paths leave the same layout: no
	/// barrier, none of its three lasers, and no object named Rusty.
	/// </summary>
	private void DestroyDoNotPass() {
		Destroy(GameObject.Find("DoNotPass"));
		Destroy(GameObject.Find("Laser1"));
		Destroy(GameObject.Find("Laser2"));
		Destroy(GameObject.Find("Laser3"));
		
		Destroy(GameObject.Find("Rusty"));
	}
	
	/// <summary>
	/// Runs once all four batteries are empty. It takes the camera and player control away, shuts
	/// the scanner down, breaks apart and removes the boss, clears the triggers and laser traps,
	/// raises the stairs, and then returns control with the done music.
	/// </summary>
	private IEnumerator CutScene() {
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		GameObject.Find("SOUNDS/Background").audio.Stop();
		
		DataMissions.Instance.countEmptyBateries = 0;
		TP_Camera.Instance.enabled = false;
		CharacterManager.Instance.IsCharacterEnable = false;
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("CutScene/cam_0"), 1f);
		yield return new WaitForSeconds(1.5f);
		
		// laser on scanner machine
		GameObject laser = GameObject.Find("M5/machine/scanner/laser");
		GameObject scanner = GameObject.Find("M5/machine/scanner");
		
		// The laser flickers off, on, off, on, off, with a glitch sound at each change. It stays
		// off for 0.2 s and on for 0.1 s, and it ends hidden.
		laser.renderer.enabled = false;
		EffectsSoundsStorage.Instance.PlaySound(laser, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		yield return new WaitForSeconds(0.2f);
		EffectsSoundsStorage.Instance.PlaySound(laser, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		laser.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		
		EffectsSoundsStorage.Instance.PlaySound(laser, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		laser.renderer.enabled = false;
		yield return new WaitForSeconds(0.2f);
		EffectsSoundsStorage.Instance.PlaySound(laser, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		laser.renderer.enabled = true;
		yield return new WaitForSeconds(0.1f);
		
		EffectsSoundsStorage.Instance.PlaySound(laser, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		laser.renderer.enabled = false;
		yield return new WaitForSeconds(1f);
		
		EffectsSoundsStorage.Instance.PlaySound(scanner, EffectsSoundsStorage.Instance.eff_PowerDownMAchine);
		// The scanner sinks to y = −4 over 2 s; the 3 s wait covers the move plus one second.
		iTween.MoveTo(scanner, iTween.Hash("y",-4f, "time", 2f));
		yield return new WaitForSeconds(3f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("CutScene/cam_1"), 1f);
		yield return new WaitForSeconds(0.5f);
		
		// Boss of the pillers //
		Destroy(Boss.GetComponent<M5_Boss>());
		EffectsSoundsStorage.Instance.PlaySound(Boss, EffectsSoundsStorage.Instance.eff_BossShutDown);
		
		Boss.audio.loop = false;
		// Attack loops at double speed from its start while each child explodes in turn, 0.1 s
		// apart, so a boss with 8 children takes 0.8 s.
		Boss.animation["Attack"].speed = 2f;
		Boss.animation["Attack"].time = 0f;
		Boss.animation["Attack"].wrapMode = WrapMode.Loop;
		Boss.animation.CrossFade("Attack");
		
		iTween.RotateBy(GameObject.Find("Helmet"), iTween.Hash("y", 100, "time", 10f));
		
		foreach(Transform child in Boss.transform) {
			yield return new WaitForSeconds(0.1f);
			EffectsSoundsStorage.Instance.PlaySound(child.gameObject, EffectsSoundsStorage.Instance.eff_BossBombExplosion);
			ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, child.position, 2f);
		}
		
		yield return new WaitForSeconds(2f);
		
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, GameObject.Find("Helmet").transform.position, 2f);
		iTween.MoveBy(GameObject.Find("Helmet"), iTween.Hash("y", 20, "time", 1f));
		
		// Attack is then played once at a fifth of its speed. Its time was just set to 0, so the
		// cross-fade length passed below is 0 and the switch is immediate.
		Boss.animation["Attack"].speed = 0.2f;
		Boss.animation["Attack"].time = 0f;
		Boss.animation["Attack"].wrapMode = WrapMode.Once;
		Boss.animation.CrossFade("Attack", Boss.animation["Attack"].time);
		
		// The children are copied first: each Destroy takes one out of the boss while the loop runs.
		foreach(Transform child in Boss.transform.Cast<Transform>().ToArray()) {
			ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, child.position, 2f);
			yield return new WaitForSeconds(0.5f);
			ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, child.position, 2f);
			Destroy(child.gameObject);
		}
		
		EffectsSoundsStorage.Instance.PlaySound(Boss, EffectsSoundsStorage.Instance.eff_BossShutDown);
		iTween.PunchRotation(Boss, iTween.Hash("y", 180, "time", 1f));
		yield return new WaitForSeconds(0.7f);
		
		iTween.PunchRotation(Boss, iTween.Hash("y", -180, "time", 1f));
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(Boss, iTween.Hash("y", 30, "time", 1f));
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.laserHit, Boss.transform.position, 2f);
		
		yield return new WaitForSeconds(Boss.audio.clip.length-1.5f);
		EffectsSoundsStorage.Instance.PlaySound(Boss, EffectsSoundsStorage.Instance.eff_BossBombExplosion);
		
		yield return new WaitForSeconds(Boss.audio.clip.length);
		Destroy(Boss);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("CutScene/cam_2"));
		
		// Only children named exactly Cube are destroyed, and only lasers named exactly Laser_ get
		// deactivate set.
		foreach(Transform child in GameObject.Find("Triggers").transform) 
			if(child.name == "Cube") Destroy(child.gameObject);
		foreach(Transform child in GameObject.Find("Lasers").transform) 
			if(child.name == "Laser_") child.GetComponent<M5_LaserTrap>().deactivate = true;
		
		yield return new WaitForSeconds(2.5f);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("CutScene/cam_3"), 1f);
		
		// Steps s_1 to s_9 on both sides rise 0.2 s apart, each by 0.5 times its index: s_1 moves
		// up 0.5 and s_9 moves up 4.5. Only the left step plays the sound.
		for(int i=1; i<10; i++) {
			GameObject childLeft = GameObject.Find("M5/stairs/left/s_"+i).gameObject;
			GameObject childRight = GameObject.Find("M5/stairs/right/s_"+i).gameObject;
			
			yield return new WaitForSeconds(0.2f);
			EffectsSoundsStorage.Instance.PlaySound(childLeft, EffectsSoundsStorage.Instance.eff_Stairs);

			iTween.MoveBy(childLeft, iTween.Hash("y", 0.5f*i, "time", 0.5f));
			iTween.MoveBy(childRight, iTween.Hash("y", 0.5f*i, "time", 0.5f));
		}
		
		yield return new WaitForSeconds(1.5f);
		
		// Camera follow and character control return only after the stairs have finished rising.
		TP_Camera.Instance.enabled = true;
		CharacterManager.Instance.IsCharacterEnable = true;
		GameObject.Find("SOUNDS/Background").audio.clip = M5_DoneSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	/// <summary>
	/// Ending sequence. Destroying TP_Camera and CharacterManager on the main camera frees it from
	/// player scripts. It then turns toward cam_4 and drifts to cam_5 over 15 s at a constant speed
	/// while the closing dialogue plays, before fading and loading the menu.
	/// </summary>
	private IEnumerator Done() {
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		DataMissions.Instance.isDoneM5 = false;
		
		Destroy(Camera.main.GetComponent<TP_Camera>());
		Destroy(Camera.main.GetComponent<CharacterManager>());
		
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation", GameObject.Find("cam_4").transform.eulerAngles, "time", 1f));
		yield return new WaitForSeconds(1f);
		
		iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", GameObject.Find("cam_5").transform.position, "time", 15f, "easetype", iTween.EaseType.linear));
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ScanerLaserGlitch);
		EffectsSoundsStorage.Instance.PlaySound(GameObject.Find("tm_tm").gameObject, EffectsSoundsStorage.Instance.eff_TimeMachineEngine);
		M5_VoiceStorage.Instance.PlaySound(gameObject, M5_VoiceStorage.Instance.v_m5_B3);
		// M5_VoiceStorage.PlaySound puts each voice clip on this object's AudioSource, so
		// audio.clip.length is the length of the line just assigned and each line waits for the
		// previous one.
		yield return new WaitForSeconds(audio.clip.length);
		
		M5_VoiceStorage.Instance.PlaySound(gameObject, M5_VoiceStorage.Instance.v_m5_G2);
		yield return new WaitForSeconds(audio.clip.length);
		
		M5_VoiceStorage.Instance.PlaySound(gameObject, M5_VoiceStorage.Instance.v_m5_G3);
		yield return new WaitForSeconds(audio.clip.length);
		
		// The time machine is jolted sideways while the button and broken-engine sounds play on
		// their own parts.
		iTween.PunchPosition(GameObject.Find("tm_tm").gameObject, iTween.Hash("x", 2,"time", 0.5f));
		EffectsSoundsStorage.Instance.PlaySound(GameObject.Find("tm_pCube1").gameObject, EffectsSoundsStorage.Instance.eff_RedButton);
		EffectsSoundsStorage.Instance.PlaySound(GameObject.Find("tm_pSphere1").gameObject, EffectsSoundsStorage.Instance.eff_TimeMachineBrokenEngine);
		
		M5_VoiceStorage.Instance.PlaySound(gameObject, M5_VoiceStorage.Instance.v_m5_B4);
		yield return new WaitForSeconds(audio.clip.length);
		ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.dust, GameObject.Find("tm_tm").gameObject.transform.position);
		
		M5_VoiceStorage.Instance.PlaySound(gameObject, M5_VoiceStorage.Instance.v_m5_G4);
		yield return new WaitForSeconds(audio.clip.length);
		
		Utils.Fade(Utils.States.In);
		yield return new WaitForSeconds(2f);
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		
		Application.LoadLevel("menu");
	}
}
