/*
 * Keeps track of which of the two characters tagged "Boy" and "Girl" the player controls, and
 * moves the control components between them. A switch first picks player and nonPlayer by tag. It
 * strips the TP_ components and CharacterController from nonPlayer, giving it a box collider and
 * CharacterInactive. It then gives player a CharacterController and the TP_ components, points
 * TP_Camera at its targetLookAt child and stores it in DataMissions. LateUpdate starts a switch on
 * Tab, and each switch path returns early unless both tagged objects exist.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	
	
	/// <summary>
	/// Null is the default value; SwitchCharacter(Character) treats every value other than Boy,
	/// Null included, as Girl.
	/// </summary>
	public enum Character {Null, Boy, Girl};
	
	
	
	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened CharacterManager and is null
	/// before any Awake has run.
	/// </summary>
	public static CharacterManager Instance;
	
	/// <summary>
	/// Both fields stay null until one of the SwitchCharacter overloads has run; player is the
	/// controlled character and nonPlayer the other one.
	/// </summary>
	GameObject nonPlayer;
	GameObject player;
	
	bool isCharacterEnable = true;
	// индикатор того, что персонаж управляем
	public bool IsCharacterEnable{
		
		get{return isCharacterEnable;}
		
		// Turns the three TP_ singletons on or off together with the flag. When disabling, player
		// is set to Idle unless the animator is in DeathExplode, so a frozen character stands idle
		// but a death animation is not interrupted.
		set{
			isCharacterEnable = value;
			
			TP_Animator.Instance.enabled = value;
			TP_Controller.Instance.enabled = value;
			TP_Motor.Instance.enabled = value;
			
			if(!value) 
				if(TP_Animator.Instance.State != TP_Animator.CharacterState.DeathExplode)
					AnimChar("Idle");
		}		
	}
	
	
	
	// TP Components
	
	public void CharacterComponents(){		
		// Uses deferred Destroy, so the components are removed after the current frame's update,
		// unlike the DestroyImmediate calls used by the switch.
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Motor>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Controller>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<TP_Animator>());
		Destroy(DataMissions.Instance.activCharacter.GetComponent<CharacterController>());
	}
	
	
	// Animate
	
	public void AnimChar(string anim){
		// anim must name a state on player's Animation; setting clip first makes that state the
		// default clip as well as the crossfade target.
		player.animation.clip = player.animation[anim].clip;
		player.animation.CrossFade(anim);
	}
		
	///// Switch Characters ////
	
	///// switch without effect /////
    
		public void SwitchCharacter(bool state){
			
			// Swaps control to whichever character does not hold the CharacterController, without
			// the IsCharacterEnable check and without the switch sound.
			if(GameObject.FindWithTag("Boy")==null || GameObject.FindWithTag("Girl")==null)
				return;
				
			// The controlled character is found as the object carrying a CharacterController; its
			// tag decides who takes over.
			Object playerObj = FindObjectOfType(typeof(CharacterController)) ;
			
			//if no one character now instantiated
			if(playerObj==null){
				// When no character is controlled yet, Boy becomes the player.
				player = GameObject.FindWithTag("Boy").gameObject;
				nonPlayer = GameObject.FindWithTag("Girl").gameObject;
			}
			
			else{
					
				if(GameObject.Find(playerObj.name).tag == "Girl"){
					player = GameObject.FindWithTag("Boy").gameObject;
					nonPlayer = GameObject.FindWithTag("Girl").gameObject;
				}
							
				else if(GameObject.Find(playerObj.name).tag == "Boy"){
					player = GameObject.FindWithTag("Girl").gameObject;
					nonPlayer = GameObject.FindWithTag("Boy").gameObject;
				}
			}
				
			DestroyComponentToInactiveCharacter();
			AddComponetsToActiveCharacter();		
			
		}
		
		
		
		
		///// switch character with effect by key "Tab" /////
		public void SwitchCharacter(){
					
			if(!IsCharacterEnable)	// не переключаем, если персонаж не управляем
				return;
			
			if(GameObject.FindWithTag("Boy")==null || GameObject.FindWithTag("Girl")==null)
				return;
				
			
			// Same detection as the silent overload, but it only chooses the target: the opposite
			// of the current holder, or Boy if none. It then delegates to the Character overload,
			// which plays the sound.
			Object playerObj = FindObjectOfType(typeof(CharacterController)) ;
			
			//if no one character now instantiated
			if(playerObj==null){
				SwitchCharacter(Character.Boy);
			}
			
			else if(GameObject.Find(playerObj.name).tag == "Girl"){
				SwitchCharacter(Character.Boy);
			}
						
			else if(GameObject.Find(playerObj.name).tag == "Boy"){
				SwitchCharacter(Character.Girl);
			}
		}
		
		
		///// switch with effect by character /////
		public void SwitchCharacter(Character ch){
			
			if(!IsCharacterEnable)	// не переключаем, если персонаж не управляем
				return;
			
			if(GameObject.FindWithTag("Boy")==null || GameObject.FindWithTag("Girl")==null)
				return;
			
			
			if(ch == Character.Boy){
				player = GameObject.FindWithTag("Boy").gameObject;
				nonPlayer = GameObject.FindWithTag("Girl").gameObject;
			}
			else{
				player = GameObject.FindWithTag("Girl").gameObject;
				nonPlayer = GameObject.FindWithTag("Boy").gameObject;
			}
			
			DestroyComponentToInactiveCharacter();
			AddComponetsToActiveCharacter();	
			
	
			// The sound plays on this component's own object, which is the main camera when it was
			// added by PlayerMethods.SetCamera.
			EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_SwitchChar);
		}
		
		
		
		
		
		
	///////////////////	destroy components from nonController character pointed as nonPlayer
	private void DestroyComponentToInactiveCharacter()
	{
		// DestroyImmediate is needed because a CharacterController is itself a collider. With a
		// deferred Destroy, the collider == null test below would still see it, and the
		// BoxCollider and CharacterInactive would never be added.
		DestroyImmediate(nonPlayer.GetComponent<TP_Controller>());
		DestroyImmediate(nonPlayer.GetComponent<TP_Motor>());
		DestroyImmediate(nonPlayer.GetComponent<TP_Animator>());
		DestroyImmediate(nonPlayer.GetComponent<TP_Trigger>());
		DestroyImmediate(nonPlayer.GetComponent<TP_SoundEffects>());
		DestroyImmediate(nonPlayer.GetComponent<CharacterController>());
		
		//add box collider
		if(nonPlayer.collider == null)
		{
			// A box 0.3 wide and 3 high centred at 1.5 spans from the pivot up to 3 units. It is
			// only added when no collider remains, so a character that still has one gets no
			// CharacterInactive either.
			nonPlayer.AddComponent("BoxCollider");
			nonPlayer.GetComponent<BoxCollider>().size = new Vector3(0.3f, 3, 0.3f);
			nonPlayer.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);			
			
			//add inactive character component
			nonPlayer.AddComponent<CharacterInactive>();
		}
		
		nonPlayer.animation.clip = nonPlayer.animation["Idle"].clip;
		nonPlayer.animation.Play();
	}

	
	///////////////////////	add components to controllable character pointed as player
	private void AddComponetsToActiveCharacter()
	{ 
		// The box collider goes first so it does not coexist with the CharacterController added
		// below. The Rigidbody, which InitGirl and InitBoy add, is made kinematic so physics does
		// not move the body the controller drives.
		DestroyImmediate(player.GetComponent<BoxCollider>());
		player.GetComponent<Rigidbody>().isKinematic = true;
		
		DestroyImmediate(player.GetComponent<CharacterInactive>());
		
		// Guarded so that switching to a character that already has control adds no duplicate
		// components. The capsule, 1.6 high and centred at 0.9, spans 0.1 to 1.7 above the pivot.
		if(player.GetComponent<CharacterController>() == null)
		{
			player.gameObject.AddComponent("CharacterController");
			player.gameObject.GetComponent<CharacterController>().height = 1.6f;
			player.gameObject.GetComponent<CharacterController>().radius = 0.2f;
			player.gameObject.GetComponent<CharacterController>().center = new Vector3(0, 0.9f, 0);
			
			player.AddComponent<TP_Controller>();
			player.AddComponent<TP_Motor>();
			player.AddComponent<TP_Animator>();
			player.AddComponent<TP_Trigger>();
			player.AddComponent<TP_SoundEffects>();
		}
		
		
		
		// targetLookAt is the child that PlayerMethods.InitGirl and InitBoy create 1.6 units above
		// the root.
		TP_Camera.Instance.TargetLookAt = player.transform.FindChild("targetLookAt");
		
		DataMissions.Instance.activCharacter = player;
		
	}
	
	
	
	private void LateUpdate()
	{
		// Rewritten every frame, so DataMissions always follows player, even if another script
		// changes activCharacter.
		DataMissions.Instance.activCharacter = player;
		
		// Switch characters by Key Tab
		if(Input.GetKeyDown(KeyCode.Tab) && TP_Camera.Instance.enabled && !Input.GetKey(KeyCode.Mouse0)
		   && DataMissions.Instance.activCharacter.GetComponent<CharacterController>().isGrounded && InGameMenu.menuEnabled)
		{	
			//switch character
			if(GameObject.FindWithTag("Boy")==null || GameObject.FindWithTag("Girl")==null)
				return;
			
			// Reached only on a fresh Tab press while the camera is enabled, the left mouse button
			// is not held, the active character is grounded and InGameMenu.menuEnabled is true.
			SwitchCharacter();			
		}			
	}
	

	/// static refference to self instance
	private void Awake()
	{
		Instance = this;	
	}
	
}
