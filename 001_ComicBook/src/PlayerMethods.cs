/*
 * Builds the two playable characters and offers helpers for moving, animating and decorating scene
 * objects. InitGirl and InitBoy instantiate a prefab at a target transform and add child objects
 * for camera aim and two audio sources. They also tag it "Girl" or "Boy", put it on the Player
 * layer and add a Rigidbody and BoxCollider, the state CharacterManager's switch works from.
 * SetBelt, SetBracer and IsInvisible find those characters again by tag and bone path, so the
 * matching Init call must run first. SetCamera adds or removes TP_Camera and CharacterManager on
 * the main camera.
 */
using System;
using UnityEngine;

public class PlayerMethods : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the Instance getter throws until then, so callers should use it from Start or
	/// later rather than from another Awake.
	/// </summary>
	private static PlayerMethods instance;
	
	public Transform GirlPrefab ;
	public Transform BoyPrefab;
	public Transform bracerBoy;
	public Transform beltGirl;
	public Material normalSkin;
	public Material invisibleSkin;
	
	private bool isInvisible;
	
	private void Awake()
	{
		instance = this;
	}
	
	public static PlayerMethods Instance
	{
		get
		{
			if (instance  == null)
			{
				throw new Exception("Awake was not called yet!!!");
			}
			
			return instance;
		}
	}
	
	                                         ///  INIT PLAYERS  ///
public GameObject InitGirl(Transform target)
	{
		// Named targetLookAt so CharacterManager can find it with FindChild; it sits 1.6 units
		// above the character's root.
		GameObject targetLookAt = new GameObject ("targetLookAt");
	
			
        Transform createdGirl = Instantiate(GirlPrefab, target.position, target.rotation) as Transform;	
		targetLookAt.transform.parent = createdGirl.transform;
		targetLookAt.transform.position = createdGirl.transform.position + new Vector3(0, 1.6F, 0);
	
		
		// The voice source sits 1.2 units up and is tagged sVoice; the effects source sits at the
		// root and is tagged sEffect.
		GameObject voicesForCharacter = new GameObject ("SoundVoices");
		voicesForCharacter.tag = "sVoice";
		voicesForCharacter.AddComponent<AudioSource> ();
		voicesForCharacter.transform.position = createdGirl.transform.position + new Vector3(0, 1.2F, 0);
		voicesForCharacter.transform.parent = createdGirl.transform;
		
		GameObject effectsForCharacter = new GameObject ("SoundEffects");
		effectsForCharacter.tag = "sEffect";
		effectsForCharacter.AddComponent<AudioSource> ();
		effectsForCharacter.transform.position = createdGirl.transform.position + new Vector3(0, 0, 0);
		effectsForCharacter.transform.parent = createdGirl.transform;
		
        createdGirl.gameObject.animation.CrossFade("Idle");
        createdGirl.tag = "Girl";
		createdGirl.gameObject.layer = LayerMask.NameToLayer("Player");
		// The Rigidbody starts non-kinematic. The 0.3 by 1.6 by 0.3 box centred at 0.8 spans from
		// the feet to 1.6 units up. CharacterManager removes this box and makes the body kinematic
		// when the character takes control.
		createdGirl.gameObject.AddComponent ("Rigidbody");
		createdGirl.gameObject.AddComponent("BoxCollider");
		createdGirl.GetComponent<BoxCollider>().size = new Vector3(0.3f, 1.6f, 0.3f);
		createdGirl.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f, 0);
		
		// Outside the editor, the pelvis renderer gets texture index 1 from PlayerStats; InitBoy
		// uses index 0 on boy_low_v2.
		if(!Application.isEditor){
			createdGirl.transform.FindChild("Bip01/Bip01 Pelvis").renderer.material.mainTexture = 
				PlayerStats.getInstance().getPlayerTextures()[1];
		}
		
		return createdGirl.gameObject;
	}
	
	
	public Transform SetBelt(){
		
		// Created at the Bip01 bone and parented to it. TransformPoint turns the offset (-0.01,
		// 0.1, 0.02) in the belt's own axes into a world position. The name Belt is what
		// IsInvisible looks for under Bip01.
		Transform belt = Instantiate(beltGirl, Utils.SearchForAChild(GameObject.FindWithTag("Girl").transform,"Bip01").position, Quaternion.identity) as Transform;
		belt.parent = Utils.SearchForAChild(GameObject.FindWithTag("Girl").transform,"Bip01");
		belt.position = belt.TransformPoint(-0.01f, 0.1f, 0.02f);
		belt.name = "Belt";
		
		
		return belt;
	}	
	
	
	
	public bool IsInvisible{
		get{return isInvisible;}
		// The value is ignored unless the girl has Bip01/Belt, so invisibility only works after
		// SetBelt. Invisible swaps the pelvis material, adds a Water component and hides the belt
		// mesh. Visible reverses that and, outside the editor, reapplies the player texture,
		// because assigning normalSkin replaces the texture set in InitGirl.
		set{
			
			// если есть пояс
			if(GameObject.FindWithTag ("Girl").transform.FindChild("Bip01/Belt") != null){
			
			isInvisible = value;
				
			Transform target = GameObject.FindWithTag ("Girl").transform;
				
			// set body
			if(isInvisible){
				target.FindChild("Bip01/Bip01 Pelvis").renderer.material = invisibleSkin;
				target.FindChild("Bip01/Bip01 Pelvis").gameObject.AddComponent<Water>();
				target.FindChild("Bip01/Belt/belt").renderer.enabled = false;
			}
			else{
				target.FindChild("Bip01/Bip01 Pelvis").renderer.material = normalSkin;
				DestroyImmediate(target.FindChild("Bip01/Bip01 Pelvis").gameObject.GetComponent<Water>());
				target.FindChild("Bip01/Belt/belt").renderer.enabled = true;
				if(!Application.isEditor)
					target.transform.FindChild("Bip01/Bip01 Pelvis").renderer.material.mainTexture = 
							PlayerStats.getInstance().getPlayerTextures()[1];
			
			}				
			}
		}
	}		

	public GameObject InitBoy(Transform target)
	{ 
		GameObject targetLookAt = new GameObject ("targetLookAt");
		
        Transform createdBoy = Instantiate(BoyPrefab, target.position, target.rotation) as Transform;
		targetLookAt.transform.parent = createdBoy.transform;
		targetLookAt.transform.position = createdBoy.transform.position + new Vector3(0, 1.6F, 0);
		
		GameObject voicesForCharacter = new GameObject ("SoundVoices");
		voicesForCharacter.tag = "sVoice";
		voicesForCharacter.AddComponent<AudioSource> ();
		voicesForCharacter.transform.position = createdBoy.transform.position + new Vector3(0, 1.2F, 0);
		voicesForCharacter.transform.parent = createdBoy.transform;
		
		GameObject effectsForCharacter = new GameObject ("SoundEffects");
		effectsForCharacter.tag = "sEffect";
		effectsForCharacter.AddComponent<AudioSource> ();
		effectsForCharacter.transform.position = createdBoy.transform.position + new Vector3(0, 0, 0);
		effectsForCharacter.transform.parent = createdBoy.transform;
		
		
        createdBoy.gameObject.animation.CrossFade("Idle");
        createdBoy.tag = "Boy";
		createdBoy.gameObject.AddComponent ("Rigidbody");
		createdBoy.gameObject.layer = LayerMask.NameToLayer("Player");
		createdBoy.gameObject.AddComponent("BoxCollider");
		createdBoy.GetComponent<BoxCollider>().size = new Vector3(0.3f, 1.6f, 0.3f);
		createdBoy.GetComponent<BoxCollider>().center = new Vector3(0, 0.8f ,0);
		
		if(!Application.isEditor){
			createdBoy.transform.FindChild("boy_low_v2").renderer.material.mainTexture = 
				PlayerStats.getInstance().getPlayerTextures()[0];
		}
		
		return createdBoy.gameObject;
	}
	
	public Transform SetBracer()
	{
	// Created at the Bip01_R_Forearm bone and parented to it, then shifted by (0, -0.015, 0.1) in
	// its own axes; named Bracer so the bool overload can find it.
	Transform bracer = Instantiate(bracerBoy, Utils.SearchForAChild(
		GameObject.FindWithTag("Boy").transform,"Bip01_R_Forearm").
			position, Quaternion.identity) as Transform;
		bracer.parent = Utils.SearchForAChild(
		GameObject.FindWithTag("Boy").transform,"Bip01_R_Forearm");
		bracer.position = bracer.TransformPoint(0, -0.015f, 0.1f);
		bracer.name = "Bracer";
		return bracer;
	}
	
	public void SetBracer(bool isVisible)
	{
		// The first call, with no object named Bracer, creates one and sets its bracer_ child.
		// Later calls toggle the existing bracer_ object by name.
		if(GameObject.Find("Bracer") == null)
			(SetBracer().FindChild("bracer_")).renderer.enabled = isVisible;
		else
			GameObject.Find("bracer_").renderer.enabled = isVisible;
	}
	
	/////// set and turn off camera + targetlookAt components
	public void SetCamera(bool setComponent)
	{
		if(setComponent){
			// Adding CharacterManager runs its Awake, which sets CharacterManager.Instance;
			// removal uses DestroyImmediate so both components are gone at once.
			Camera.mainCamera.gameObject.AddComponent<TP_Camera>();
			Camera.mainCamera.gameObject.AddComponent<CharacterManager>();
		}
		else
		{
			DestroyImmediate(Camera.mainCamera.gameObject.GetComponent<TP_Camera>());
			DestroyImmediate(Camera.mainCamera.gameObject.GetComponent<CharacterManager>());
		}
		
		
	}
	
	
	//////	Move GO to a specific point
	public void MoveGOToTarget(GameObject go, GameObject point)
	{
		go.transform.position = point.transform.position;
		go.transform.rotation = point.transform.rotation;
	}	
	
	
	public void MoveGOToTarget(GameObject go, GameObject point, float sec)
	{
		// Making the body kinematic stops physics from acting against the tween.
		if(go.rigidbody != null)
		{
			go.rigidbody.isKinematic = true;		
		}
		
		// The object first snaps to face the point. It then moves and rotates linearly over sec
		// seconds, so it ends with the point's position and rotation.
		go.transform.LookAt(point.transform);
		
		iTween.MoveTo(go, iTween.Hash("position", point.transform.position, "time", sec, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(go, iTween.Hash("rotation", point.transform.eulerAngles, "time", sec, "easetype", iTween.EaseType.linear));
	}	
	
	
	
	/////////   Animate
	public void AnimateGO(GameObject go, string anim)
	{
	
		go.animation.clip = go.animation[anim].clip;
		// Same as CharacterManager.AnimChar but with an explicit 0.3 second crossfade.
		go.animation.CrossFade(anim, 0.3f);
	}
	

	public void AnimateGO(GameObject go, string anim, WrapMode wm)
	{
		// The wrap mode is set on the whole Animation component before the clip plays.
		go.animation.wrapMode = wm;
		AnimateGO(go, anim);
	}
	
	public void AnimateGO(GameObject go, string anim, WrapMode wm, bool reverse)
	{
		if(reverse){
			go.animation.wrapMode = wm;
			// Speed -1 with time at the clip length plays it from the end back to the start; a 2
			// second clip starts at 2 and runs down to 0.
			go.animation[anim].speed = -1;
			go.animation[anim].time = go.animation[anim].length;
			go.animation.clip = go.animation[anim].clip;
			go.animation.CrossFade(anim, 0.3f);
		}
		else
			AnimateGO(go, anim, wm);
	}	
	
/////Look to an object
	public void LookAtObject(GameObject go)
	{
		// Direction from the active character to go; LookRotation builds a rotation facing it with
		// world up.
		Vector3 relativePos = go.transform.position - 
			DataMissions.Instance.activCharacter.transform.position;
		Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
		// Dropping the x and z components leaves the y part, so the character turns about the
		// vertical axis toward the target without tilting.
		rotation = new Quaternion(rotation.x * 0, rotation.y, rotation.z * 0, rotation.w);
		DataMissions.Instance.activCharacter.transform.rotation = rotation;
	}
}
