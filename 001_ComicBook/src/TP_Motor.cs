using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the controlled hero's CharacterController: the input direction turned to the camera's
/// heading, at walking or running speed, with gravity and jumps.
/// </summary>
public class TP_Motor : MonoBehaviour {
	
	public static TP_Motor Instance;
	
	public float WalkSpeed = 2f;
	public float RunSpeed = 5f;
	public float BackwardSpeed = 2f;
	public float StrafingSpeed = 3f;
	public float JumpSpeed = 6f;
	public float Gravity = 21f;
	public float TerminalVelocity = 20f;
	
	public Vector3 MoveVector{get; set;}
	public float VerticalVelocity{get; set;}
	public bool IsFalling{get; set;}
	public bool IsSliding{get; set;}
	
	void Awake(){
		Instance = this;
	}
	
	/// <summary>
	/// Called by TP_Controller once a frame, after it has read the input.
	/// </summary>
	public void UpdateMotor(){
		SnapAlignCharacterWithCamera();
		ProcessMotion();
	}
	
	void ProcessMotion(){
		// The input is turned from the hero's own axes to the world and scaled to the speed of
		// the direction it goes.
		MoveVector = transform.TransformDirection(MoveVector);
		if(MoveVector.magnitude > 1){
			MoveVector = MoveVector.normalized;
		}
		MoveVector *= MoveSpeed();
		MoveVector = new Vector3(MoveVector.x, VerticalVelocity, MoveVector.z);
		
		ApplyGravity();
		
		TP_Controller.CharacterController.Move(MoveVector * Time.deltaTime);
	}
	
	void ApplyGravity(){
		if(MoveVector.y > -TerminalVelocity){
			MoveVector = new Vector3(MoveVector.x, MoveVector.y - Gravity * Time.deltaTime, MoveVector.z);
		}
		// On the ground the fall speed stays small, so stepping off an edge starts a fresh fall.
		if(TP_Controller.CharacterController.isGrounded && MoveVector.y < -1){
			MoveVector = new Vector3(MoveVector.x, -1, MoveVector.z);
		}
	}
	
	public void Jump(){
		if(TP_Controller.CharacterController.isGrounded){
			VerticalVelocity = JumpSpeed;
		}
	}
	
	/// <summary>
	/// While the hero moves it turns to face the way the camera looks.
	/// </summary>
	void SnapAlignCharacterWithCamera(){
		if(MoveVector.x != 0 || MoveVector.z != 0){
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, Camera.mainCamera.transform.eulerAngles.y, transform.eulerAngles.z);
		}
	}
	
	float MoveSpeed(){
		switch(TP_Animator.Instance.MoveDirection){
		case TP_Animator.Direction.Forward:
			return TP_Animator.Instance.IsWalking ? WalkSpeed : RunSpeed;
		case TP_Animator.Direction.Backward:
		case TP_Animator.Direction.LeftBackward:
		case TP_Animator.Direction.RightBackward:
			return BackwardSpeed;
		case TP_Animator.Direction.Left:
		case TP_Animator.Direction.Right:
			return StrafingSpeed;
		}
		return 0;
	}
}
