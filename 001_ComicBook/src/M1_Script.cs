/*
 * Runs the first mission scene. It sets up a five-wheel quiz, plays an intro and two cutscenes,
 * and loads the next level once both teleporters are occupied. Start hides the bridge, sets the
 * wheels spinning and gives each wheel random hologram and door textures. It then plays the intro
 * only while DataMissions.introM1 is false; otherwise it places the characters directly.
 * LateUpdate polls flags on the shared DataMissions singleton, which other scripts set, and starts
 * the matching coroutine. Wheels must be answered in index order, as queued in correctDoor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class M1_Script : MonoBehaviour 
{		
	public AudioClip M1_StartSound;
	public AudioClip M1_BackSound;
	/// <summary>
	/// Prefab instantiated once per quiz wheel in InitTask and parented to it under the name
	/// "collider"; Correct destroys that child when its wheel is solved.
	/// </summary>
	public GameObject colliderWheel;
	/// <summary>
	/// OnGUI draws this image centered on every call, and only its alpha decides whether it shows.
	/// </summary>
	public Texture2D helpM1;
	
	private GameObject Boy;
	private GameObject Girl;
	/// <summary>
	/// Done sets this before its first wait, so LateUpdate starts Done once even though both
	/// teleporter flags stay true.
	/// </summary>
	private bool isDone;
	/// <summary>
	/// DelayHelp holds this true for four seconds, and during that time OnGUI fades the help image
	/// in; at all other times it fades out.
	/// </summary>
	private bool introIsFinish;
	/// <summary>
	/// Current alpha of the help image, clamped by OnGUI to 0..1.
	/// </summary>
	private float alphaColor;
	private Color myAlphaColor;
	
	/// <summary>
	/// Holds one random value per quiz wheel; InitTask builds that wheel's hologram and door
	/// texture names from it.
	/// </summary>
	int[] ranNum = new int[5];
	
	/// <summary>
	/// Queue of expected answer codes in wheel order, each made of the wheel index followed by the
	/// index of its correct door. VerifyAnswer compares a hit only against the head, and Correct
	/// removes the head.
	/// </summary>
	ArrayList correctDoor = new ArrayList();
	
	/// <summary>
	/// Intro sets introM1 at its end, so a later load of this scene skips the intro and calls
	/// InitChars instead.
	/// </summary>
	void Start ()
	{		
		HideBridge();
		RotateWheels();
		InitTask();
		ResolutionBugFix();
		
		if(!DataMissions.Instance.introM1)
		{
			StartCoroutine(Intro());
		}
		else
		{
			InitChars();
		}
		
		HelpTask();
	}
	
	private void HelpTask()
	{
		// The scene name after its first eight characters is parsed as the task index, so
		// "mission_1" reads task entry 1 from the language file named by path, language and
		// software name.
		GameObject.Find("InGameMenuRoot/HelpGrp/label").GetComponent<ALVITIA.Apex.ColdGUI.GUILabel>().Text = "          " + 
			HandlingXML.ReadFromXML(DataMissions.Instance.XMLPath + DataMissions.Instance.language + "-" + DataMissions.Instance.softName + ".xml", "/language/task_missions/task", Convert.ToInt32(Application.loadedLevelName.Substring(8)));
	}
	
	/// <summary>
	/// Stops every coroutine on this component, including an intro or cutscene partway through, so
	/// the steps after its current wait, such as re-enabling the menus, are not reached.
	/// </summary>
	public void StopCutScenes()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Disabling and then re-enabling the in-game menu's GUIRoot makes it run its disable and
	/// enable handling once more at scene start.
	/// </summary>
	private void ResolutionBugFix()
	{
		GameObject.Find("InGameMenuRoot").GetComponent<ALVITIA.Apex.ColdGUI.GUIRoot>().enabled = false;
		GameObject.Find("InGameMenuRoot").GetComponent<ALVITIA.Apex.ColdGUI.GUIRoot>().enabled = true;
	}
	
	/// <summary>
	/// Used when the intro has already been seen. It starts the mission music and puts both
	/// characters at boy_2/girl_2, idle, which is where Intro leaves them.
	/// </summary>
	private void InitChars()
	{
		GameObject.Find("SOUNDS/Background").audio.clip = M1_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		Boy = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_2").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_2").transform);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);

		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		Utils.Fade(Utils.States.Out);
	}
	
	/// <summary>
	/// Hides bridge parts 2 through 36 and turns off their colliders, so they can't be walked on
	/// until FirstCutScene adds M1_Bridge to the bridge parts.
	/// </summary>
	private void HideBridge()
	{
		for(int i = 2; i < 37; i++)
		{
			GameObject go = (GameObject.Find("M1/bridge/bridge_part_"+ i));
			go.collider.enabled = false;
			go.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Gives M1_Wheel to every decorative cog under cogs_no_qanda and to the five quiz wheels; its
	/// Start begins a looping spin, and FirstCutScene later sinks all of them.
	/// </summary>
	private void RotateWheels()
	{
		foreach(Transform tr in GameObject.Find("M1/cogs_no_qanda").transform)
		{
			tr.name = "wheel_" + tr.name;
			tr.gameObject.AddComponent<M1_Wheel>();
		}
		
		GameObject go;
		for(int i = 0; i < 5; i++)
		{
			go = GameObject.Find("M1/wheel_" + i);
			go.AddComponent<M1_Wheel>();
		}
	}
	
	/// <summary>
	/// Builds the quiz. For wheel i it attaches a collider, textures the hologram "m1_" + ranNum[i]
	/// and textures doors 0-3 with "m1_" + ranNum[i] + j. With ranNum[i] = 7, the hologram uses
	/// m1_7 and the doors use m1_70 to m1_73. Door 0 is the one recorded as correct.
	/// </summary>
	private void InitTask()
	{
		GameObject wheel;
		GameObject door;
		GameObject tooth;
		GameObject hologram;
		GameObject coll;
		
		Randomizer r = new Randomizer(0, 9);
		
		for(int i = 0; i < ranNum.Length; i++)
		{
			ranNum[i] = r.getRandom();
		}
		
		for(int i = 0; i < 5; i++)
		{
			wheel = GameObject.Find("M1/wheel_" + i).gameObject;
			
			coll = GameObject.Instantiate(colliderWheel, wheel.transform.position, Quaternion.identity) as GameObject;
			coll.name = "collider";
			coll.transform.parent = wheel.transform;
			
			hologram = wheel.transform.FindChild("hologram").gameObject;
			hologram.renderer.material.mainTexture = Resources.Load("m1_" + ranNum[i]) as Texture2D;
			hologram.AddComponent<M1_Hologram>();
			for(int j = 0; j < 4; j ++)
			{
				door = wheel.transform.FindChild("door_" + j).gameObject;
				// Raises each door 2 local units; Correct moves the doors of a solved wheel back
				// down by the same 2.
				door.transform.localPosition += new Vector3(0, 2, 0);
				// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts pass through the
				// doors.
				door.layer = 2;
				
				if(j == 0)
				{
					// Only door 0 is queued: "wheel_3" and "door_0" give "30", the code this wheel
					// expects.
					correctDoor.Add(wheel.name.Substring(6) + door.name.Substring(5));
				}
				
				
			    door.transform.FindChild("jpg_text").renderer.material.mainTexture = 
					Resources.Load("m1_" + ranNum[i] + j) as Texture2D;
				door.transform.FindChild("jpg_text").renderer.material.shader = Shader.Find("Transparent/Diffuse");
				
				// Tooth j sits under the wheel's body next to door j, so tooth 0 gives the same
				// code that door 0 queued above.
				tooth = wheel.transform.FindChild("body/wheel_tooth_"+ j).gameObject;
				tooth.tag = "Tooth";
			}
		}
	}
	
	/// <summary>
	/// Builds the code from the hit tooth; its grandparent is the wheel, because teeth sit under
	/// body, so "wheel_2" with "wheel_tooth_0" gives "20". Every child of that body is retagged
	/// "Null" after one hit, right or wrong. A tooth 0 on any wheel other than the queue head still
	/// counts as wrong.
	/// </summary>
	private void VerifyAnswer()
	{
		String answRes = DataMissions.Instance.toothHit.transform.parent.parent.name.Substring(6) + 
						 DataMissions.Instance.toothHit.name.Substring(12);
		
		foreach(Transform tr in DataMissions.Instance.toothHit.transform.parent)
		{
			tr.tag = "Null";
		}
		
		if(answRes == correctDoor[0].ToString())
		{
			StartCoroutine(Correct());
		}
		else
		{
			StartCoroutine(Wrong());
		}
	}
	
	/// <summary>
	/// The whole body runs before the only wait. toothHit is cleared in the same frame, so
	/// LateUpdate doesn't verify the hit again. Popping the head makes the next wheel the expected
	/// one. The wheel's collider is destroyed, its hologram dismissed, its doors lowered 2 units
	/// over one second, and 15 points are added.
	/// </summary>
	private IEnumerator Correct()
	{
		GameObject hitWheel = DataMissions.Instance.toothHit.transform.parent.parent.gameObject;
		DataMissions.Instance.toothHit = null;
		
		correctDoor.RemoveAt(0);
		
		foreach(Transform child in hitWheel.transform)
		{
			if(child.name == "collider")
			{
				Destroy(child.gameObject);
			}
			
			if(child.name.Contains("hologram"))
			{
				child.GetComponent<M1_Hologram>().DestroyHologram();
				EffectsSoundsStorage.Instance.PlaySound(child.gameObject, EffectsSoundsStorage.Instance.eff_M1Correct);
			}
			
			if(child.name.Contains("door_"))
			{
				iTween.MoveBy(child.gameObject, iTween.Hash("y", -2f, "islocal", true, "time", 1f));
				EffectsSoundsStorage.Instance.PlaySound(child.gameObject, EffectsSoundsStorage.Instance.eff_DoorSwish);
			}
		}
		
		PlayerStats.getInstance().points += 15;
		
		yield return new WaitForSeconds(0);
	}
	
	/// <summary>
	/// Clears toothHit at once so LateUpdate doesn't re-verify it. It then gives the tooth a
	/// Rigidbody, which hands it to the physics engine, and leaves correctDoor unchanged. One
	/// second later it calls SetCamera(false).
	/// </summary>
	private IEnumerator Wrong()
	{
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		GameObject hitTooth = DataMissions.Instance.toothHit;
		DataMissions.Instance.toothHit = null;
		
		hitTooth.AddComponent<Rigidbody>();
		
		EffectsSoundsStorage.Instance.PlaySound(hitTooth, EffectsSoundsStorage.Instance.eff_M1Wrong);
		
		yield return new WaitForSeconds(1);
		
		PlayerMethods.Instance.SetCamera(false);
	}
	
	/// <summary>
	/// Each flag is read on every frame. The cutscenes clear their own flag and Done sets isDone
	/// before their first wait, so each starts once per trigger.
	/// </summary>
	void LateUpdate()
	{
		if(DataMissions.Instance.toothHit != null)
		{			
			VerifyAnswer();
		}
		
		if(DataMissions.Instance.isFirstCutScene)
		{
			StartCoroutine(FirstCutScene());
		}
		
		if(DataMissions.Instance.isSecondCutScene)
		{
			StartCoroutine(SecondCutScene());
		}
		
		if(DataMissions.Instance.failM1)
		{
			StartCoroutine(Fail());
		}
		
		if(!isDone && DataMissions.Instance.isInTeleportOne && DataMissions.Instance.isInTeleportTwo)
		{
			StartCoroutine(Done());
		}
	}
	
	/// <summary>
	/// Scripted opening, with the menus and mission GUI off until its last steps. Most waits last
	/// as long as the voice line just started, so the lines follow one another. It ends by
	/// switching to the mission music, giving control back, setting introM1 and starting DelayHelp
	/// so the help image shows.
	/// </summary>
	private IEnumerator Intro()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		GameObject.Find("SOUNDS/Background").audio.clip = M1_StartSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		Boy = PlayerMethods.Instance.InitBoy(GameObject.Find("boy_0").transform);
		Girl = PlayerMethods.Instance.InitGirl(GameObject.Find("girl_0").transform);
		
		Utils.Fade(Utils.States.Out);
		
		M1_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_G0);
		PlayerMethods.Instance.AnimateGO(Girl, "LookDown");
				
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_0"));
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_1"), 10);
		
		yield return new WaitForSeconds(Girl.animation.clip.length + 1);
		
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		M1_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_B0);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking");
		
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_B0.length);
		M1_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_G1);
		
		PlayerMethods.Instance.AnimateGO(Girl, "Talking");
		
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_G1.length);
		M1_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_B1);
		
		PlayerMethods.Instance.AnimateGO(Boy, "Talking", WrapMode.Loop);
		
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_B1.length);
		
		EffectsSoundsStorage.Instance.PlaySound(Boy.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_WalkGrass);
		EffectsSoundsStorage.Instance.PlaySound(Girl.transform.FindChild("SoundEffects").gameObject, EffectsSoundsStorage.Instance.eff_WalkGrass);
		
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_1"), 5f);
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_1"), 5f);
		
		PlayerMethods.Instance.AnimateGO(Boy, "WalkForward", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "WalkForward", WrapMode.Loop);
		
		yield return new WaitForSeconds(2f);
		
		Utils.Fade(Utils.States.In);
		
		yield return new WaitForSeconds(1.5f);
		
		// Removing the iTween components cuts the two-second walk short while the screen is faded,
		// before the characters are placed at boy_2/girl_2.
		DestroyImmediate(Boy.GetComponent<iTween>());
        DestroyImmediate(Girl.GetComponent<iTween>());
		
		yield return new WaitForSeconds(0.5f);
		
		Boy.transform.FindChild("SoundEffects").gameObject.audio.Stop();
		Girl.transform.FindChild("SoundEffects").gameObject.audio.Stop();

		Utils.Fade(Utils.States.Out);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		M1_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_B2);
		
		PlayerMethods.Instance.MoveGOToTarget(Boy, GameObject.Find("boy_2"));
		PlayerMethods.Instance.MoveGOToTarget(Girl, GameObject.Find("girl_2"));
		PlayerMethods.Instance.AnimateGO(Boy, "Talking", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);
		
		yield return new WaitForSeconds(1f);
		
		// Puts the camera at (3, 1, 3) in the local space of wheel_0's hologram, facing it.
		Camera.mainCamera.transform.position = GameObject.Find("M1/wheel_0/hologram").transform.TransformPoint(3, 1, 3);
        Camera.mainCamera.transform.LookAt(GameObject.Find("M1/wheel_0/hologram").transform);
		
		// One second of the B2 line already passed during the previous wait, so this wait covers
		// the rest of it.
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_B2.length - 1f);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_2"));
		
		M1_VoiceStorage.Instance.PlaySound(Girl.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_G2);
		
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_G2.length);
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		GameObject.Find("SOUNDS/Background").audio.clip = M1_BackSound;
		GameObject.Find("SOUNDS/Background").audio.Play();
		
		PlayerMethods.Instance.AnimateGO(Boy, "Idle", WrapMode.Loop);
		PlayerMethods.Instance.AnimateGO(Girl, "Idle", WrapMode.Loop);

		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		DataMissions.Instance.introM1 = true;
		
		StartCoroutine(DelayHelp());
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	/// <summary>
	/// Clears isFirstCutScene before its first wait so LateUpdate starts it once. It moves the
	/// active character to boy_3, sinks every quiz wheel and cog, and adds M1_Bridge to every
	/// bridge part except bridge_part_38. It then plays B5 if the active character is tagged Boy
	/// and G5 otherwise, and waits that line's length before giving control back.
	/// </summary>
	private IEnumerator FirstCutScene()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		DataMissions.Instance.isFirstCutScene = false;
		
		CharacterManager.Instance.IsCharacterEnable = false;
		
		yield return new WaitForSeconds(1);
		
		PlayerMethods.Instance.MoveGOToTarget(DataMissions.Instance.activCharacter, GameObject.Find("boy_3"));
		PlayerMethods.Instance.SetCamera(false);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_3"));
		
		foreach(Transform child in GameObject.Find("M1").transform)
		{
			// The cog container's name doesn't contain "wheel_", so the cogs are sunk by the next
			// loop rather than this one.
			if(child.name.ToLower().Contains("wheel_"))
			{
				child.gameObject.GetComponent<M1_Wheel>().DestroyWheel();
			}
		}
		
		foreach(Transform child in GameObject.Find("M1/cogs_no_qanda").transform)
		{
			child.GetComponent<M1_Wheel>().DestroyWheel();
		}
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_StartMission);
		
		foreach(Transform child in GameObject.Find("M1/bridge").transform)
		{
			if(child.name.Contains("bridge_part_") && child.name != "bridge_part_38")
			{
				child.gameObject.AddComponent<M1_Bridge>();
			}
		}
		
		yield return new WaitForSeconds(1);
		
		yield return new WaitForSeconds(2);
		
		if(DataMissions.Instance.activCharacter.tag == "Boy")
		{
			M1_VoiceStorage.Instance.PlaySound(DataMissions.Instance.activCharacter.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_B5);
		}
		else
		{
			M1_VoiceStorage.Instance.PlaySound(DataMissions.Instance.activCharacter.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_G5);
		}
		
		PlayerMethods.Instance.AnimateGO(DataMissions.Instance.activCharacter, "Talking");
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_4"));
		
		yield return new WaitForSeconds((DataMissions.Instance.activCharacter.tag == "Boy" ? M1_VoiceStorage.Instance.v_m1_B5 : M1_VoiceStorage.Instance.v_m1_G5).length);
		
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		CharacterManager.Instance.IsCharacterEnable = true;
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	/// <summary>
	/// Gated the same way as FirstCutScene. The active character moves to girl_3 while the camera
	/// goes to cam_5 and the boy's B6 line plays. After that line, the collider of every Triggers
	/// child named finishTrigger is enabled.
	/// </summary>
	private IEnumerator SecondCutScene()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		DataMissions.Instance.isSecondCutScene = false;
		
		CharacterManager.Instance.IsCharacterEnable = false;
		
		yield return new WaitForSeconds(1);
		
		PlayerMethods.Instance.MoveGOToTarget(DataMissions.Instance.activCharacter, GameObject.Find("girl_3"));
		
		M1_VoiceStorage.Instance.PlaySound(Boy.transform.FindChild("SoundVoices").gameObject, M1_VoiceStorage.Instance.v_m1_B6);
		
		PlayerMethods.Instance.SetCamera(false);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject, GameObject.Find("cam_5"));
		
		yield return new WaitForSeconds(M1_VoiceStorage.Instance.v_m1_B6.length);
		
		PlayerMethods.Instance.SetCamera(true);
		CharacterManager.Instance.SwitchCharacter();
		
		foreach(Transform child in GameObject.Find("Triggers").transform)
		{
			if(child.name == "finishTrigger")
			{
				child.collider.enabled = true;
			}
		}
		
		CharacterManager.Instance.IsCharacterEnable = true;
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
	}
	
	private IEnumerator Fail()
	{
		yield return new WaitForSeconds(0);
	}
	
	private void SwitchChar()
	{
		CharacterManager.Instance.IsCharacterEnable = false;
		CharacterManager.Instance.SwitchCharacter();
	}
	
	/// <summary>
	/// The light tweens take TeleporterOne's current intensity and range to 8 and 600 over one
	/// second. iTween calls the onUpdate handlers below by name, and they apply each value to both
	/// teleporters. After the white fade, it waits the length of the clip on this object's
	/// AudioSource and then loads mission_2.
	/// </summary>
	private IEnumerator Done()
	{
		MissionGUIRoot.Instance.setEnabled(false);
		MissionGUIRoot.Instance.setVisisble(false);
		InGameMenu.menuEnabled = false;
		
		isDone = true;
		
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Teleport);
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity, "to", 8, "time", 1, "onUpdate", "ChangeLightIntensity"));
		iTween.ValueTo(gameObject, iTween.Hash("from", GameObject.Find("TeleporterOne/light").GetComponent<Light>().range, "to", 600, "time", 1, "onUpdate", "ChangeLightRange"));
		
		PlayerMethods.Instance.SetCamera(false);
	
		CharacterManager.Instance.IsCharacterEnable = false;
		
		yield return new WaitForSeconds(1);
		
		FadeScreen.Instance.FadeIn(string.Empty, "white");
		FadeSound.Instance.FadeOut();
		
		yield return new WaitForSeconds(gameObject.audio.clip.length);
		
		MissionGUIRoot.Instance.setEnabled(true);
		MissionGUIRoot.Instance.setVisisble(true);
		InGameMenu.menuEnabled = true;
		Application.LoadLevel("mission_2");
	}
	
	private void ChangeLightIntensity(float value)
	{
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().intensity = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().intensity = value;
	}
	
	private void ChangeLightRange(float value)
	{
		GameObject.Find("TeleporterOne/light").GetComponent<Light>().range = value;
		GameObject.Find("TeleporterTwo/light").GetComponent<Light>().range = value;
	}
	
	/// <summary>
	/// Alpha moves 0.3 per second toward 1 while introIsFinish is set and toward 0 otherwise.
	/// Starting from 0 it needs about 3.3 seconds to reach 1, so DelayHelp's four seconds keep the
	/// image fully shown for about 0.7 seconds before it fades.
	/// </summary>
	private void OnGUI()
	{
		if (introIsFinish)
		{
			alphaColor += 0.3f * Time.deltaTime;
			alphaColor = Mathf.Clamp01(alphaColor);
			myAlphaColor = GUI.color;
			myAlphaColor.a = alphaColor;
			GUI.color = myAlphaColor;
			GUI.depth = -1000;
		}
		else
		{
			alphaColor += -0.3f * Time.deltaTime;
			alphaColor = Mathf.Clamp01(alphaColor);
			myAlphaColor = GUI.color;
			myAlphaColor.a = alphaColor;
			GUI.color = myAlphaColor;
			GUI.depth = -1000;
		}
		
		GUI.DrawTexture(new Rect((Screen.width/2)-(helpM1.width/2),(Screen.height/2)-(helpM1.height/2),helpM1.width,helpM1.height), helpM1);
	}
	
	IEnumerator DelayHelp()
	{
		introIsFinish = true;
		yield return new WaitForSeconds(4);
		introIsFinish = false;
	}
}
