/*
 * Drives a character's legacy Animation component through a per-frame state machine. Update first
 * derives a CharacterState from MoveDirection, IsPushing, grounding and the current state, then
 * plays the clip for that state. MoveDirection is only filled by DetermineCurrentDirection from
 * TP_Motor's MoveVector, and Update does not call it. One-shot actions (Jump, Fall, Die, UseBoy,
 * UseGirl, DeathExplode) set State directly. The per-frame logic leaves Jumping, Falling, Landing,
 * Using and DeathExplode alone until their handlers return the character to Idle or RunForward.
 */
using UnityEngine;
using System.Collections;

public class TP_Animator : MonoBehaviour {
	
	/// <summary>
	/// Latch so Pushing() starts the clip and coroutine once per push, separate from the IsPushing
	/// input property; DetermineCurrentState clears it whenever IsPushing is false.
	/// </summary>
	public bool isPushing;
	public static TP_Animator Instance;
	
	public enum CharacterState{
		WalkForward,
		WalkBackward,
		StrafeRight,
		StrafeLeft,
		TurnLeft,
		TurnRight,
		Idle,
		Jumping,
		RunForward,
		Dead,
		Falling,
		Landing,
		Pushing,
		Using,
		DeathExplode,
		Scared
	}
	
	public enum Direction{
		Stationary,
		Forward,
		Backward,
		Left,
		Right,
		TurnLeft,
		TurnRight,
		LeftBackward,
		RightBackward
	}
	
	
	public Direction MoveDirection{get; set;}
	
	public CharacterState State{get; set;}
	
	/// <summary>
	/// State held before a jump or fall, so Landing can resume RunForward or drop to Idle; Dead
	/// also reads it to crossfade Death only once.
	/// </summary>
	public CharacterState lastState;

	public bool IsDead{get; set;}
	
	public bool IsWalking{get; set;}
	
	public bool IsPushing{get; set;}
	
	/// <summary>
	/// Pose captured in Awake and restored by Reborn.
	/// </summary>
	Vector3 initialPosition = Vector3.zero;
	
	Quaternion initialRotation = Quaternion.identity;
	
	void Awake(){
		Instance = this;
		// Each clip name used here must exist on the Animation component, otherwise the indexer
		// yields null and setting wrapMode throws.
		WrapModeAnimations();
		AnimationsSpeed();
		
		initialPosition = transform.position;
		initialRotation = transform.rotation;
	}
	
	void AnimationsSpeed(){
		// Both strafe clips play at double speed.
		animation["StrafeRight"].speed = 2;
		animation["StrafeLeft"].speed = 2;
	}

	void WrapModeAnimations(){
		animation["WalkForward"].wrapMode = WrapMode.Loop;
		animation["WalkBackward"].wrapMode = WrapMode.Loop;
		animation["StrafeRight"].wrapMode = WrapMode.Loop;
		animation["StrafeLeft"].wrapMode = WrapMode.Loop;
		
		animation["RunForward"].wrapMode = WrapMode.Loop;
		animation["Idle"].wrapMode = WrapMode.Loop;
		
		// Once clips stop by themselves, so IsPlaying turns false; Jumping, Landing and Using poll
		// that to leave their states.
		animation["Landing"].wrapMode = WrapMode.Once;
		animation["Falling"].wrapMode = WrapMode.Once;
		animation["Jumping"].wrapMode = WrapMode.Once;
		
		animation["Death"].wrapMode = WrapMode.Once;
		animation["DeathExplode"].wrapMode = WrapMode.Once;
		animation["Scared"].wrapMode = WrapMode.Loop;

		// The tag decides which weapon clips must exist: "Boy" needs StartShoot, Shoot and
		// EndShoot, any other tag needs ActivateWeapon.
		if(tag == "Boy"){
			animation["StartShoot"].wrapMode = WrapMode.Once;
			animation["Shoot"].wrapMode = WrapMode.Once;
			animation["EndShoot"].wrapMode = WrapMode.Once;
		}
		else{
			animation["ActivateWeapon"].wrapMode = WrapMode.Once;
		}
	}
	
	void Update () {
		
		
		// The state is decided and acted on in the same frame, so input changes show up without a
		// frame of delay.
		DetermineCurrentState();
		ProcessCurrentState();
	}
	
	/// <summary>
	/// Forward wins over any sideways part, backward with sideways gives a diagonal, and sideways
	/// alone gives a strafe; e.g. MoveVector (0.5, 0, 1) gives Forward, (-1, 0, -1) gives
	/// LeftBackward, zero gives Stationary.
	/// </summary>
	public void DetermineCurrentDirection(){
		bool isForward = false;
		bool isBackward = false;
		bool isTurningLeft = false;
		bool isTurningRight = false;
		
		if(TP_Motor.Instance.MoveVector.z >0){
			isForward=true;
		}
		if(TP_Motor.Instance.MoveVector.z <0){
			isBackward=true;
		}

		
		if(TP_Motor.Instance.MoveVector.x >0){
			isTurningRight=true;
		}
		if(TP_Motor.Instance.MoveVector.x <0){
			isTurningLeft=true;
		}

		
		if(isForward){
			MoveDirection = Direction.Forward;
		}
		else if(isBackward){
			if(isTurningLeft){
				MoveDirection=Direction.LeftBackward;
			}
			else if(isTurningRight){
				MoveDirection=Direction.RightBackward;
			}
			else{
				MoveDirection = Direction.Backward;
			}
		}
		else if(isTurningLeft){
			MoveDirection = Direction.Left;
		}
		else if(isTurningRight){
			MoveDirection = Direction.Right;
		}
		else{
			MoveDirection = Direction.Stationary;
		}
	}
	
	void DetermineCurrentState(){
		// Once Dead, the state is left untouched every frame.
		if(State == CharacterState.Dead && State != CharacterState.DeathExplode){
			return;
		}
		

		
		// Pushing overrides everything else; without it, the state drops to Idle unless an action
		// state is running.
		if(IsPushing){
			State = CharacterState.Pushing;
		}
		
		else{
			isPushing = false;
			if(State != CharacterState.Using && State != CharacterState.Jumping && State != CharacterState.Falling && State != CharacterState.Landing &&  State != CharacterState.DeathExplode){
				State = CharacterState.Idle;
			}
		}
		
		// Airborne frames only commit to Falling once Fall sees VerticalVelocity at -5 or below;
		// until then the ground state stays.
		if(!TP_Controller.CharacterController.isGrounded && State != CharacterState.Jumping && State != CharacterState.Falling && State != CharacterState.Landing){
			Fall();
		}
	
		// Locomotion states are only chosen when no action state holds. Forward runs unless
		// IsWalking, and both backward diagonals reuse WalkBackward.
		if(State != CharacterState.Jumping && State != CharacterState.Pushing && State != CharacterState.Falling && State != CharacterState.Landing && State != CharacterState.Using && State != CharacterState.DeathExplode){
			switch(MoveDirection){
				
			case Direction.Stationary:
				State = CharacterState.Idle;
				break;
			case Direction.Forward:
				if(IsWalking){
					State = CharacterState.WalkForward;
				}
				else{
					State = CharacterState.RunForward;
				}
				break;
			case Direction.Backward:
				State = CharacterState.WalkBackward;
				break;
			case Direction.Left:
				State = CharacterState.StrafeLeft;
				break;
			case Direction.Right:
				State = CharacterState.StrafeRight;
				break;
			case Direction.TurnLeft:
				State = CharacterState.TurnLeft;
				break;
			case Direction.TurnRight:
				State = CharacterState.TurnRight;
				break;
			case Direction.LeftBackward:
				State = CharacterState.WalkBackward;
				break;
			case Direction.RightBackward:
				State = CharacterState.WalkBackward;
				break;
			}
		}
	}
	
	void ProcessCurrentState(){
		// Some handlers below also change State, which the next frame's DetermineCurrentState then
		// sees.
		switch(State){
		case CharacterState.WalkForward:
			WalkForward();
			break;
		case CharacterState.TurnLeft:
			TurnLeft();
			break;
		case CharacterState.TurnRight:
			TurnRight();
			break;
		case CharacterState.WalkBackward:
			WalkBackward();
			break;
		case CharacterState.StrafeLeft:
			StrafingLeft();
			break;
		case CharacterState.StrafeRight:
			StrafingRight();
			break;
		
		case CharacterState.Pushing:
			Pushing();
			break;
		case CharacterState.Using:
			Using();
			break;
		case CharacterState.Idle:
			Idle();
			break;
		case CharacterState.RunForward:
			RunForward();
			break;
		case CharacterState.Jumping:
			Jumping();
			break;
		case CharacterState.Falling:
			Falling();
			break;
		case CharacterState.Landing:
			Landing();
			break;
		case CharacterState.Dead:
			Dead();
			break;
		case CharacterState.DeathExplode:
			DeadExplode();
			break;
		case CharacterState.Scared:
			Scared();
			break;
		}
	}
	
	void Scared(){
		animation.CrossFade("Scared");
	}

	
	void WalkForward(){		
		animation.CrossFade("WalkForward");
	}
	
	void TurnLeft(){
		animation.CrossFade("TurnLeft");
	}
	
	void TurnRight(){
		animation.CrossFade("TurnRight");
	}
	
	void WalkBackward(){
		animation.CrossFade("WalkBackward");
	}
	
	void StrafingLeft(){
		animation.CrossFade("StrafeLeft");
	}
	
	void StrafingRight(){
		animation.CrossFade("StrafeRight");
	}
	
	/// <summary>
	/// Boy leaves Using once neither Shoot nor EndShoot plays; any other tag leaves once
	/// ActivateWeapon stops.
	/// </summary>
	void Using(){
		if(tag == "Boy"){
			if(!animation.IsPlaying("Shoot") && !animation.IsPlaying("EndShoot")){
				
				State = CharacterState.Idle;
				
				animation.CrossFade("Idle");
			}
		}
		else{
			if(!animation.IsPlaying("ActivateWeapon")){
				State = CharacterState.Idle;
				
				animation.CrossFade("Idle");
			}
		}

		
	}
	
	void Idle(){
		animation.CrossFade("Idle");
	}
	
	void RunForward(){
		animation.CrossFade("RunForward", 0.2f);
	}
	
	void Jumping(){
		// Both checks run in the same frame. If no clip plays and the character is airborne, the
		// first sets Landing and the second overrides it with Falling. Both lastState branches
		// play Landing.
		if(!animation.isPlaying || TP_Controller.CharacterController.isGrounded){
			if(lastState == CharacterState.RunForward){
				animation.CrossFade("Landing");
			}
			else{
				animation.CrossFade("Landing");
			}
			State = CharacterState.Landing;
		}
		if(!animation.IsPlaying("Jumping") && !TP_Controller.CharacterController.isGrounded){
			State = CharacterState.Falling;
			animation.CrossFade("Falling");
			TP_Motor.Instance.IsFalling = true;
		}
	}
	
	void Pushing(){
		if(!isPushing){
			animation["Pushing"].wrapMode = WrapMode.Loop;
			animation.CrossFade("Pushing", 0.2f);
			StartCoroutine(SetPushingPower());
			isPushing = true;
		}	
	}
	
	/// <summary>
	/// Push power stays 0 for one Pushing clip length, then becomes 0.5; with a 1.5 s clip, pushing
	/// does nothing for 1.5 s.
	/// </summary>
	IEnumerator SetPushingPower(){
		DataMissions.Instance.pushPower = 0;
		yield return new WaitForSeconds(animation["Pushing"].clip.length);
		DataMissions.Instance.pushPower = 0.5f;
	}
	
	/// <summary>
	/// Restarts the Once Falling clip whenever it has stopped while still in the air.
	/// </summary>
	void Falling(){
		if(TP_Controller.CharacterController.isGrounded){
			if(lastState == CharacterState.RunForward){
				animation.CrossFade("Landing");
			}
			else{
					animation.CrossFade("Landing");
			}
			State = CharacterState.Landing;
		}
		else if(!animation.IsPlaying("Falling")){
			animation.CrossFade("Falling");
		}
	}
	
	/// <summary>
	/// Waits for the Landing clip to stop, then resumes running if the jump or fall began from
	/// RunForward, otherwise Idle. IsFalling is cleared on every Landing frame.
	/// </summary>
	void Landing(){
		if(lastState == CharacterState.RunForward){
			if(!animation.IsPlaying("Landing")){
				State = CharacterState.RunForward;
				animation.Play("RunForward");
			}
		}
		else{
			if(!animation.IsPlaying("Landing")){
				State = CharacterState.Idle;
				animation.Play("Idle");
			}
		}
		 TP_Motor.Instance.IsFalling = false;
	}
	
	/// <summary>
	/// Returns to Idle once TP_Motor reports no sliding.
	/// </summary>
	void Sliding(){
		if(!TP_Motor.Instance.IsSliding){
			State = CharacterState.Idle;
			animation.CrossFade("Idle");
		}
	}
	
	/// <summary>
	/// lastState is set to Dead after the first call, so Death is crossfaded only once per death.
	/// </summary>
	void Dead(){
		State = CharacterState.Dead;
		if(lastState != CharacterState.Dead){
			animation.CrossFade("Death");
		}
		lastState = State;
	}
	
	void DeadExplode(){
		State = CharacterState.DeathExplode;
		if(!animation.IsPlaying("DeathExplode")){
		}
	}
	
	/// <summary>
	/// Needs a scene object named "Bracer"; Using() returns to Idle after EndShoot finishes.
	/// </summary>
	public void UseBoy(){
		if(GameObject.Find("Bracer") == null){
			return;
		}
		State = CharacterState.Using;
			animation.CrossFade("EndShoot");
	}
	
	public void DeathExplode(){
		
		Debug.Log("explode");
		
		State = CharacterState.DeathExplode;
		animation.CrossFade("DeathExplode");
	}
	
	/// <summary>
	/// Needs a scene object named "Belt"; Using() returns to Idle once ActivateWeapon stops
	/// playing.
	/// </summary>
	public void UseGirl(){
		if(GameObject.Find("Belt") == null){
			return;
		}
		State = CharacterState.Using;
		StartCoroutine(ActivateWeapon());
	}
	
	/// <summary>
	/// Plays the clip forward, then reverses it from its end with speed -1, and afterwards restores
	/// speed 1 and time 0 so the next call plays forward again.
	/// </summary>
	IEnumerator ActivateWeapon(){
		animation.CrossFade("ActivateWeapon");
		yield return new WaitForSeconds(animation["ActivateWeapon"].clip.length);
		animation["ActivateWeapon"].speed = -1;
		animation["ActivateWeapon"].time = animation["ActivateWeapon"].length;
		animation.CrossFade("ActivateWeapon", 0.3f);
		yield return new WaitForSeconds(animation["ActivateWeapon"].clip.length);
		animation["ActivateWeapon"].speed = 1;
		animation["ActivateWeapon"].time = 0;
	}
	
	/// <summary>
	/// Refused while airborne, dead or already jumping; lastState is recorded for Landing.
	/// </summary>
	public void Jump(){
		
		if(!TP_Controller.CharacterController.isGrounded ||IsDead || State == CharacterState.Jumping){
			return;
		}
		lastState = State;
		State = CharacterState.Jumping;
		animation.CrossFade("Jumping");
		
	}
	
	public void Fall(){
		// Velocities above -5 count as not yet falling, so brief lifts off the ground are ignored.
		if(TP_Motor.Instance.VerticalVelocity > -5 || IsDead){
			return;
		}
		lastState = State;
		State = CharacterState.Falling;
		TP_Motor.Instance.IsFalling = true;
		animation.CrossFade("Falling");
	}
	
	/// <summary>
	/// Dead() then sets State to Dead and crossfades Death unless lastState is already Dead.
	/// </summary>
	public void Die(){
		IsDead = true;
		animation.CrossFade("DeathExplode");
		Dead();
	}
	
	/// <summary>
	/// Setting lastState to Idle lets a later Dead() play Death again.
	/// </summary>
	public void Reborn(){
		IsDead = false;
		transform.position = initialPosition;
		transform.rotation = initialRotation;
		State = CharacterState.Idle;
		lastState = State;
		animation.Play("Idle");
	}
	
	
}
