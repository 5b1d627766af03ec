/*
 * Runs one mission scene: the first visit plays a scripted intro, later visits place the
 * characters directly, and both paths end in InitTask, which attaches trigger listeners to the boy
 * and the girl. When the boy, as the active character, enters a platform's entry trigger, the
 * camera flies to the nearer of two view points and aim mode begins. Holding the left mouse button
 * then fires a laser toward the screen centre, and laserHit passes each hit to the platform for
 * scoring. A correct result adds points and returns the camera, while a wrong one restores the
 * starting points and calls die, as does touching a laser trigger. Once both teleport flags are
 * set, Done lights the teleporters, fades out and loads the next level. TextSetGenerator splits
 * numbered texture resources into equal-sized sets handed out through a Randomizer, and Rusty
 * pushes its object forward every frame.
 */
using System;
using System.Collections;
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

/// <summary>
/// Holds the mission's state across the intro coroutine, iTween callbacks and the trigger and laser
/// event handlers, so most fields are written in one callback and read in a later one.
/// </summary>
public class Mission4 : MonoBehaviour {
	
	// Platform prefab and possiotions
	public GameObject PlatformPreefab;
	public Transform[] platformSpawnPoints;
	public GameObject[] platforms = new GameObject[11];
	
	// Crosshair
	public GUIRoot crosshairRoot;
	public GUIImage crosshairImmage;
	
	// Laser
	public GameObject LaserPrefab;
	
	// text gen
	public static TextSetGenerator textGen;
	
	/// <summary>
	/// Looked up again by name on every entry to aim mode instead of being cached once.
	/// </summary>
	private Bracer bracer;
	
	// Sounds
	public AudioClip M4_StartSound;
	public AudioClip M4_BackSound;
	
	// Trigger events for character
	private TriggerEvent boyTriggerEvent;
	private TriggerEvent girlTriggerEvent;
	
	// camera
	private Vector3 oldCamrePosition;
	/// <summary>
	/// Saved together with the position in enterAimState and restored by doneShoot.
	/// </summary>
	private Vector3 oldCameraRotation;
	
	// laser obj
	private LaserShooter laser;
	/// <summary>
	/// Set only in cameraInAimMode, so laserHit and the firing branch of Update rely on aim mode
	/// having completed at least once.
	/// </summary>
	private GeneratorPlatform currentGeneratorPlatform;
	
	// dead flag
	private bool dead = false;
	
	// aiming ?
	private bool aiming = false;
	
	// Current girl platform
	private GeneratorPlatform girlCurrentPlaform;
	
	private GameObject Boy;
	private GameObject Girl;
	private GameObject Rusty;
	// Mission done
	private bool isDone = false;
	
	// Points at mission start
	private int startPoints;
	
	private void Awake() {
		
		// Read before anything else runs, so the rollback in Wrong always goes back to the points
		// held at mission start.
		startPoints = PlayerStats.getInstance().points;
		
		// With 102 textures and 6 per set this yields 102 / 6 = 17 sets named from the "m4_"
		// prefix.
		textGen = new TextSetGenerator(102, "m4_", 6);
		
		// The laser is created once per scene and kept disabled until the player fires.
		GameObject g = Instantiate(LaserPrefab) as GameObject;
		
		laser = g.GetComponent<LaserShooter>();
		laser.enabled = false;
			
		// LaserShooter.HIT events are routed to laserHit on this object.
		laser.addListener(this.gameObject, "laserHit", LaserShooter.HIT);
	
	}

	// Use this for initialization
	private void Start () {
		// Intro sets introM4 at its end, so replaying the mission skips straight to InitChars.
		if (!DataMissions.Instance.introM4)
		{
			StartCoroutine(Intro());
		}
		else
		{
			InitChars();
		}
		
		HelpTask();
	}
	
	private void HelpTask() {
	    // The task index comes from the level name after its first eight characters, so a level
	    // named like "mission_4" reads task 4 from the language XML file.
	    GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<GUILabel>().Text = "          " + HandlingXML.ReadFromXML(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" + DataMissions.Instance.softName + ".xml", "/language/task_missions/task", Convert.ToInt32(Application.loadedLevelName.Substring(8)));
	}
	
	private IEnumerator Intro() {
		// The mission GUI and the in-game menu stay off for the whole cutscene and come back at
		// its end.
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		
		InGameMenu.menuEnabled = false;
		
		GameObject.Find ("SOUNDS/Background").audio.clip = M4_StartSound;
        GameObject.Find ("SOUNDS/Background").audio.Play ();

		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_0"));
		
		Rusty		= GameObject.Find("Rusty");
		Boy 		= PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl 		= PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);

		PlayerMethods.Instance.MoveGOToTarget(Rusty, GameObject.Find("rusty_0"));
		PlayerMethods.Instance.SetBracer();
		PlayerMethods.Instance.SetBelt();
		
		// Fade
		FadeScreen.Instance.FadeOut(String.Empty, "white");
		FadeSound.Instance.FadeIn();
		
		yield return new WaitForSeconds(0.5f);
		
		// Start intro
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_1"), 3f);
		
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_1"), 3f);
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_1"), 3f);	
		
		PlayerMethods.Instance.AnimateGO(Boy, "WalkForward");
		PlayerMethods.Instance.AnimateGO(Girl, "WalkForward");
		
		EffectsSoundsStorage.Instance.PlaySound(Boy.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_WalkGrass);
		EffectsSoundsStorage.Instance.PlaySound(Girl.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_WalkGrass);
		
		yield return new WaitForSeconds(3f);
		
		Boy.transform.FindChild("SoundEffects").gameObject.audio.Stop();
		Girl.transform.FindChild("SoundEffects").gameObject.audio.Stop();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");	
		
		yield return new WaitForSeconds(0.5f);
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyMove);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		PlayerMethods.Instance.MoveGOToTarget(Rusty, GameObject.Find("rusty_1"), 3f);
		
		PlayerMethods.Instance.AnimateGO(Rusty, "Idle");
		
		yield return new WaitForSeconds(3f);
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyIdle);
		
		M4_VoiceStorage.Instance.PlaySound(Rusty, M4_VoiceStorage.Instance.v_m4_R0);
		
		// Waits for the clip currently on Rusty's audio source plus half a second before the
		// characters speak.
		yield return new WaitForSeconds(Rusty.audio.clip.length+0.5f);
		
		Rusty.transform.FindChild("root").audio.Stop();
		
		M4_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M4_VoiceStorage.Instance.v_m4_G0);
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		yield return new WaitForSeconds(1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_4"));
		
		yield return new WaitForSeconds(1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		// The two one-second camera cuts above already used 2 seconds, so the total wait here
		// still equals the length of the G0 clip.
		yield return new WaitForSeconds(M4_VoiceStorage.Instance.v_m4_G0.length-2f);
		
		M4_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M4_VoiceStorage.Instance.v_m4_B0);
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_4"));
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		
		yield return new WaitForSeconds(M4_VoiceStorage.Instance.v_m4_B0.length);
		
		M4_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M4_VoiceStorage.Instance.v_m4_G1);
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		yield return new WaitForSeconds(M4_VoiceStorage.Instance.v_m4_G1.length-0.5f);
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyIdle);
		// Rusty's idle sound loops under the long R1 speech below.
		Rusty.transform.FindChild("root").audio.loop = true;
		
		M4_VoiceStorage.Instance.PlaySound(Rusty, M4_VoiceStorage.Instance.v_m4_R1);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		Rusty.animation.CrossFade("All");
		
		// The 17 and 10 second waits, 27 seconds in all, split the R1 speech into three camera
		// shots.
		yield return new WaitForSeconds(17);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_5"));
		
		yield return new WaitForSeconds(10);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		// Waits only for the rest of Rusty's clip, because 27 seconds of it already passed during
		// the two waits above.
		yield return new WaitForSeconds(Rusty.audio.clip.length-27);
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyMove);
		PlayerMethods.Instance.MoveGOToTarget(Rusty, GameObject.Find("rusty_2"), 1.5f);
		
		yield return new WaitForSeconds(1.5f);
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyIdle);
		
		M4_VoiceStorage.Instance.PlaySound(Rusty, M4_VoiceStorage.Instance.v_m4_R2);
		
		// Rusty turns to yaw 115 while speaking, then turns to 290 before leaving.
		iTween.RotateTo(Rusty, iTween.Hash("y", 115, "time", 0.5f));
		
		yield return new WaitForSeconds(Rusty.audio.clip.length);
		
		Rusty.transform.FindChild("root").audio.Stop();
		
		iTween.RotateTo(Rusty, iTween.Hash("y", 290, "time", 0.5f));
		
		EffectsSoundsStorage.Instance.PlaySound(Rusty.transform.FindChild("root").gameObject, EffectsSoundsStorage.Instance.eff_RustyMove);
		PlayerMethods.Instance.MoveGOToTarget(Rusty, GameObject.Find("rusty_3"), 3f);
		
		yield return new WaitForSeconds(3f);
		
		// The Rusty component adds a Rigidbody and keeps moving the object forward, so Rusty
		// drives away on his own.
		Rusty.AddComponent<Rusty>();
		
		yield return new WaitForSeconds(1f);
		
		M4_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M4_VoiceStorage.Instance.v_m4_B1);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_4"));
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		
		yield return new WaitForSeconds(M4_VoiceStorage.Instance.v_m4_B1.length);
		
		M4_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M4_VoiceStorage.Instance.v_m4_G2);
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		yield return new WaitForSeconds(M4_VoiceStorage.Instance.v_m4_G2.length-0.5f);
		
		EffectsSoundsStorage.Instance.PlaySound(this.gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		GameObject.Find ("SOUNDS/Background").audio.clip = M4_BackSound;
        GameObject.Find ("SOUNDS/Background").audio.Play ();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		
		// From here on control goes to the player, and InitTask arms the platform triggers.
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
	
		// Marks the intro as seen so Start calls InitChars on later visits.
		DataMissions.Instance.introM4 = true;
		
		InitTask();
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		
		InGameMenu.menuEnabled = true;
	}
	
	private IEnumerator Done() {
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		
		InGameMenu.menuEnabled = false;
		
		EffectsSoundsStorage.Instance.PlaySound(this.gameObject, EffectsSoundsStorage.Instance.eff_Teleport);
		
		// Set before the first yield so the next Update does not start Done again.
		isDone = true;
		
		// Tweens the light intensity from TeleporterOne's current value to 8 over one second, and
		// ChangeLightIntensity copies each value to both teleporter lights.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity, "to", 8, "time", 1, "onUpdate", "ChangeLightIntensity"));
		iTween.ValueTo(this.gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().range, "to", 600, "time", 1, "onUpdate", "ChangeLightRange"));
		
		PlayerMethods.Instance.SetCamera(false);
		CharacterManager.Instance.IsCharacterEnable = false;
		
		yield return new WaitForSeconds(1f);
		
		FadeScreen.Instance.FadeIn(String.Empty, "white");
		
		yield return new WaitForSeconds(0.5f);
		
		FadeSound.Instance.FadeOut();
		
		// Waits out the rest of the clip on this object's audio source, less the half second
		// already waited after the fade started.
		yield return new WaitForSeconds(this.gameObject.audio.clip.length-0.5f);
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		
		InGameMenu.menuEnabled = true;
		
		Application.LoadLevel("mission_5");
	}
	
	/// <summary>
	/// Both teleporter lights get the same value, although the tween's start value is read from
	/// TeleporterOne only.
	/// </summary>
	private void ChangeLightIntensity(float value) {
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().intensity = value;
	}
	
	private void ChangeLightRange(float value) {
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().range = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().range = value;
	}
	
	private void InitChars()
	{
		GameObject.Find ("SOUNDS/Background").audio.clip = M4_BackSound;
        GameObject.Find ("SOUNDS/Background").audio.Play ();
		
		Boy	= PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl 		= PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
		
		// Rusty belongs only to the intro, so he is removed when the intro has already been seen.
		Destroy(GameObject.Find("Rusty"));
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle");
		PlayerMethods.Instance.AnimateGO(Girl, "Idle");
		
		PlayerMethods.Instance.SetBracer();
		PlayerMethods.Instance.SetBelt();
		
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		InitTask();
		
		
		Utils.Fade (Utils.States.Out);
	}

	private void InitTask() {
		// InitTask runs once per scene, from either Intro or InitChars, so each character gets
		// exactly one TriggerEvent.
		boyTriggerEvent 	= Boy.AddComponent<TriggerEvent>();
		girlTriggerEvent 	= Girl.AddComponent<TriggerEvent>();
		
		// Add events listeners
		boyTriggerEvent.addListener(this.gameObject, "triggerHit", TriggerEvent.TRIGGER_ENTER);
		girlTriggerEvent.addListener(this.gameObject, "triggerHit", TriggerEvent.TRIGGER_ENTER);
	}
	// Collider Events
	private void triggerHit (EventDetails details)
	{
		TriggerEvent en = details.unityEvent as TriggerEvent;
		
		if (en.trigger.name == "platformEnter")
		{
			// Aim mode starts only when the boy is both the active character and the object that
			// entered. Every other case, including the boy entering while the girl is active,
			// records the platform as the girl's.
			if ((DataMissions.Instance.activCharacter.tag == "Boy") && (en.gameObject.tag == "Boy"))
			{
				GeneratorPlatform platform = en.trigger.transform.parent.gameObject.GetComponent<GeneratorPlatform>();
				// Platforms already marked done cannot be aimed at again.
				if (!platform.done) {
					enterAimState(platform);
				}
			}	
			else {
				girlCurrentPlaform = en.trigger.transform.parent.gameObject.GetComponent<GeneratorPlatform>();
			}
		} 
		
		// Touching a laser ends the attempt on the platform that holds the laser's arm.
		if (en.trigger.name == "laser" ) {
			CharacterManager.Instance.IsCharacterEnable = false;
			TP_Animator.Instance.State = TP_Animator.CharacterState.Scared;
			die(en.trigger.transform.parent.parent.gameObject.GetComponent<GeneratorPlatform>());
		}
		
	}
	
	private void enterAimState(GeneratorPlatform platform) {
		bracer = GameObject.Find("Bracer").GetComponent<Bracer>();
		bracer.StopShoot();
		
		// Without solid ground below the boy the method returns before the menu or control is
		// touched, so the player keeps normal control.
		if (!checkGround()) {
			return;
		}
		InGameMenu.menuEnabled = false;
		
		// currentSet is one-based: a set number of 3 plays sentences[2].
		StartCoroutine(PlaySentenceSound(platform.currentSet));
		
		// Disable character control
		CharacterManager.Instance.IsCharacterEnable = false;
		
		// Deactivate thirdperson camera
		TP_Camera.Instance.enabled = false;
		
		// calculate closest point
		GameObject target;
		// The camera goes to whichever view point is nearer the active character, and equal
		// distances choose viewPoints[1].
		float dist1 = Vector3.Distance(platform.viewPoints[0].position,  DataMissions.Instance.activCharacter.transform.position);
		float dist2 = Vector3.Distance(platform.viewPoints[1].position,  DataMissions.Instance.activCharacter.transform.position);
		
		if (dist1 < dist2) {
			target = platform.viewPoints[0].gameObject;
		} else {
			target = platform.viewPoints[1].gameObject;
		}
		
		// calculate new camera position - closest point
		Camera cam = Camera.mainCamera;
		
		// save old position
		oldCamrePosition = cam.gameObject.transform.position;
		oldCameraRotation = cam.gameObject.transform.eulerAngles;
		
		// change position
		EffectsSoundsStorage.Instance.PlaySound(platform.gameObject, EffectsSoundsStorage.Instance.eff_CameraZoom);
		
		iTween.MoveTo(cam.gameObject, 
				 iTween.Hash("position", target.transform.position,
							 "easetype", iTween.EaseType.linear,
							 "time",1.5f)
					);
		// Move and rotation share the 1.5 second linear timing, and the rotation's completion
		// calls cameraInAimMode with this platform.
		iTween.RotateTo(cam.gameObject,
						iTween.Hash("rotation", target.transform.eulerAngles,
									"easetype", iTween.EaseType.linear,
									"time",1.5f,
									"oncomplete","cameraInAimMode",
									"oncompletetarget", this.gameObject,
									"oncompleteparams", platform)
				);	
	}
	
	private IEnumerator PlaySentenceSound(int num) {
			// The 2 second delay starts the sentence just after the 1.5 second camera flight has
			// ended.
			yield return new WaitForSeconds(2f);
			Debug.Log ("Play sound here!");
			M4_VoiceStorage.Instance.PlaySound(this.gameObject, M4_VoiceStorage.Instance.sentences[num-1]);
		}
	
	private bool checkGround() {
		// The ray starts half a unit above the boy's position and points straight down with no
		// length limit.
		Ray r = new Ray(Boy.transform.position + new Vector3(0,0.5f,0) , Vector3.down);
		RaycastHit[] hits = Physics.RaycastAll(r);
		if (hits != null && hits.Length > 0) {
			foreach (RaycastHit hit in hits) {
				// Trigger colliders are skipped, so entry volumes such as "platformEnter" do not
				// count as ground.
				if (!hit.collider.isTrigger) {
					Debug.Log("player has ground beneath his feet!");
					return true;
				}
			}
		}
		Debug.Log("player has NO ground beneath his feet, he sould die in horrible pain and suffering!");
		return false;
	}
	
	private void cameraInAimMode(GeneratorPlatform platform) {
		bracer = GameObject.Find("Bracer").GetComponent<Bracer>();
		bracer.StopShoot();
		
		// The laser collider is solid only while aiming, and Correct and Wrong turn it back into a
		// trigger.
		laser.collider.isTrigger = false;
		
		Camera cam = Camera.mainCamera;
		
		positionLaser();
	
		MouseLook mouseL = cam.gameObject.GetComponent<MouseLook>();
		if (mouseL ==  null) {
			// MouseLook is added on the first aim and reused after that.
			mouseL = cam.gameObject.AddComponent<MouseLook>();
		} 
		mouseL.enabled = true;
		
		crosshairRoot.enabled = true;
		
		setBoyVisible(false);
		
		positionLaser();
		
		currentGeneratorPlatform = platform;
		
		// aiming is set after the platform is stored, so the firing branch in Update never sees a
		// null platform.
		aiming = true;
	}
	
	private void positionLaser() {

		Camera cam = Camera.mainCamera;
		// Screen point (Screen.width, 0) is the bottom-right corner in Unity screen coordinates,
		// and z is the distance in front of the camera.
		Vector3 v = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0.4963217f));
		
		laser.gameObject.transform.position = v;
	}
	
	private void Update () {
		
		if (!dead) {
			if (crosshairRoot.enabled) {
				Screen.lockCursor = true;
				crosshairRoot.Width = Screen.width;
				crosshairRoot.Height = Screen.height;
				// Centres the crosshair every frame: on a 1920 by 1080 screen with a 64 pixel
				// image this gives TranslateX 928 and TranslateY 508.
				crosshairImmage.TranslateX = 
					Screen.width/2 - crosshairImmage.AbsoluteWidth()/2;
				
				crosshairImmage.TranslateY = 
					Screen.height/2 - crosshairImmage.AbsoluteHeight()/2;
			}
			
			if (Input.GetKey(KeyCode.Mouse0) & aiming) {
				Camera cam = Camera.mainCamera;
				Vector3 v = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0.4963217f));
				
				laser.gameObject.transform.position = v;
				laser.startPoint = laser.gameObject.transform.position;
				// The beam ends at the screen centre at the depth of the platform's target point,
				// so it points along the crosshair and reaches about as far as the target.
				float dist = Vector3.Distance(laser.startPoint, currentGeneratorPlatform.targetPoint.position);
				
				laser.endPoint = Camera.mainCamera.ScreenToWorldPoint(
					new Vector3(Screen.width/2, Screen.height/2,dist));
		
				laser.enabled = true;
				laser.GetComponent<LaserShooter>().enabled = true;
				laser.GetComponent<ParticleRenderer>().enabled = true;
				
			} else {
				// Releasing the button or leaving aim mode hides the beam, stops particle emission
				// and disables the shooter.
				laser.GetComponent<ParticleRenderer>().enabled = false;
				laser.GetComponent<ParticleEmitter>().emit = false;
				laser.GetComponent<LaserShooter>().enabled = false;
			}
		}
		
		if (!isDone) {
			// Done starts only when both teleport flags are true in the same frame.
			if ( (DataMissions.Instance.isInTeleportOne) && (DataMissions.Instance.isInTeleportTwo) ) {
				StartCoroutine(Done());
			}
		}
	}
	
	public void disableCrosshair() {
		crosshairRoot.enabled = false;
		Screen.lockCursor = false;
	}
	
	private void doneShoot() {
		aiming = false;
		MouseLook mouseL = Camera.mainCamera.gameObject.GetComponent<MouseLook>();
		// If no MouseLook was ever added, the exception from the null reference is swallowed and
		// the rest of the method still runs.
		try {
			mouseL.enabled = false;
		} catch {}
		
		disableCrosshair();
		
		setBoyVisible(true);
		
		Camera cam = Camera.mainCamera;

		// The camera returns to the pose saved in enterAimState, and cameraInNormalMode restores
		// control when the rotation finishes.
		iTween.MoveTo(cam.gameObject, 
				 iTween.Hash("position", oldCamrePosition,
							 "easetype", iTween.EaseType.linear,
							 "time",1.5f)
					);
		iTween.RotateTo(cam.gameObject,
						iTween.Hash("rotation", oldCameraRotation,
									"easetype", iTween.EaseType.linear,
									"time",1.5f,
									"oncomplete","cameraInNormalMode",
									"oncompletetarget", this.gameObject)
				);	

		
	}
	
	private void cameraInNormalMode () {
		InGameMenu.menuEnabled = true;
		CharacterManager.Instance.IsCharacterEnable = true;
		TP_Camera.Instance.enabled = true;
	}
	
	private void setBoyVisible(bool val) {
		Renderer[] rs = Boy.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in rs) {
			// Particle renderers keep their current state, so only the boy's meshes are hidden in
			// first-person aim.
			if (!(r is ParticleRenderer)) {
				r.enabled = val;
			}
		}
	}
	
	private void laserHit(EventDetails details) {
		// Only objects whose name contains "text_" are passed to the platform.
		if (laser.hitCollider.gameObject.name.IndexOf("text_") != -1) {
			int hit = currentGeneratorPlatform.shot(laser.hitCollider.gameObject);
			
			// The platform's result decides the outcome: 2 ends the platform as solved, -1 as
			// failed, and any other value leaves aim mode running.
			if (hit == 2) {
				StartCoroutine(Correct());
			}
			if (hit == -1) {
				StartCoroutine(Wrong());
			}
		}
	}
	
	private IEnumerator Correct() {
		laser.collider.isTrigger = true;
		Debug.Log("Correct");
		
		doneShoot();
		
		// Each solved platform is worth 15 points.
		PlayerStats.getInstance().points +=15;
	
		currentGeneratorPlatform.shutdown();
		
		// The zero-second yield only lets the method run as a coroutine.
		yield return new WaitForSeconds(0);
	}
	
	private IEnumerator Wrong() {
		laser.collider.isTrigger = true;
		Debug.Log("Wrong");
		
		// A wrong shot discards everything earned this mission: starting with 40 and solving two
		// platforms gives 70, which drops back to 40.
		PlayerStats.getInstance().points = startPoints;
		
		EffectsSoundsStorage.Instance.PlaySound(this.gameObject, EffectsSoundsStorage.Instance.eff_RobotAlarm);
		// The alarm keeps repeating because this object's audio source is set to loop.
		audio.loop = true;
		
		die(currentGeneratorPlatform);
		
		yield return new WaitForSeconds(0);
	}
	
	private void die(GeneratorPlatform platform) {
		aiming = false;
		// The platform is shut down and its doors opened, whether die came from a wrong shot or
		// from touching a laser.
		platform.shutdown();	
		platform.openDoors();
		
		laser.GetComponent<ParticleRenderer>().enabled = false;
		laser.GetComponent<ParticleEmitter>().emit = false;
		laser.GetComponent<LaserShooter>().enabled = false;
		
		// After this, Update no longer handles the crosshair or the laser.
		dead = true;
		
		MouseLook mouseL = Camera.mainCamera.gameObject.GetComponent<MouseLook>();
		try {
			mouseL.enabled = false;
		} catch {}
		
		Screen.lockCursor = false;
	}
}

public class TextSetGenerator {
	
	/// <summary>
	/// count is the total number of textures and elementCounter the number in each set.
	/// </summary>
	public int count;
	public string prefix;
	public int elementCounter;
	public int lastSet = 0;
	
	private Randomizer r;

	public TextSetGenerator(int _count, string _prefix, int _elementCounter) {
		count = _count;
		elementCounter = _elementCounter;
		prefix = _prefix;
		
		// Sets must divide the textures evenly: 102 with 6 per set gives 17 sets, while 100 with 6
		// would throw.
		if ((count % elementCounter) != 0) {
			throw new Exception("Count/ElementCounter should result an int!");
		}
		
		// The Randomizer is built with bounds 1 and the number of sets, and getSet draws set
		// numbers from it.
		r = new Randomizer(1, count/elementCounter);
	}
	
	public int numberOfElements {
		get {
			return (count/elementCounter);
		}
	}
	
	public int lastSetNumber {
		get {
			return r.lastNumber;
		}
	}
	
	public Texture2D[] getSet() {
		Texture2D[] t = new Texture2D[elementCounter];
		// Once nrLeft is zero, reset() must be called before another set can be drawn.
		if (r.nrLeft == 0) {
			throw new Exception("All sets where generated, use reset()");
		}
		
		int n = r.getRandom();
		
		// Set n covers resource indices (n-1)*elementCounter up to n*elementCounter-1. With n 3
		// and 6 per set, min is 12, max is 18, and the loop loads prefix plus "12" through "17".
		int min = (n*elementCounter - elementCounter);
		int max = (n*elementCounter);
		
		lastSet = r.lastNumber;
		
		int c = 0;
		for (int i = min+1; i <= max; i++) {
			// The "as" cast leaves a null slot for a resource that is missing or is not a
			// Texture2D.
			t[c] = Resources.Load(prefix+(i-1).ToString()) as Texture2D;
			c++;
		}
		return t;
		
	}
	
	public void reset() {
		r.reset();
	}
}


public class Rusty: MonoBehaviour {

	void Start() {
		// The Rigidbody puts the object under physics as soon as the component starts.
		this.gameObject.AddComponent<Rigidbody>();
	}

	void LateUpdate() {
		// Moves one unit per second along the object's own forward axis, so the path follows the
		// object's rotation.
		transform.Translate(Vector3.forward*Time.deltaTime);
	}
}
