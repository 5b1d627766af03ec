using UnityEngine;
using System.Collections;

/// <summary>
/// Reads the movement keys for the controlled hero and drives TP_Motor and TP_Animator.
/// CharacterManager adds it to the hero together with the CharacterController.
/// </summary>
public class TP_Controller : MonoBehaviour {
	
	public static CharacterController CharacterController;
	public static TP_Controller Instance;
	
	void Awake(){
		CharacterController = GetComponent<CharacterController>();
		Instance = this;
	}
	
	void Update(){
		if(Camera.mainCamera == null){
			return;
		}
		
		GetLocomotionInput();
		HandleActionInput();
		
		TP_Motor.Instance.UpdateMotor();
	}
	
	/// <summary>
	/// W and S move forward and back, A and D sideways (the arrow keys too); Left Shift walks
	/// instead of running.
	/// </summary>
	void GetLocomotionInput(){
		TP_Motor.Instance.VerticalVelocity = TP_Motor.Instance.MoveVector.y;
		TP_Motor.Instance.MoveVector = Vector3.zero;
		
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)){
			TP_Motor.Instance.MoveVector += new Vector3(0, 0, 1);
		}
		if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)){
			TP_Motor.Instance.MoveVector += new Vector3(0, 0, -1);
		}
		if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)){
			TP_Motor.Instance.MoveVector += new Vector3(1, 0, 0);
		}
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)){
			TP_Motor.Instance.MoveVector += new Vector3(-1, 0, 0);
		}
		
		TP_Animator.Instance.IsWalking = Input.GetKey(KeyCode.LeftShift);
		TP_Animator.Instance.DetermineCurrentDirection();
	}
	
	void HandleActionInput(){
		if(Input.GetKeyDown(KeyCode.Space)){
			Jump();
		}
	}
	
	void Jump(){
		TP_Motor.Instance.Jump();
		TP_Animator.Instance.Jump();
	}
}
