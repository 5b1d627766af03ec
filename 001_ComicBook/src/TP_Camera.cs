using UnityEngine;
using System.Collections;

/// <summary>
/// Follows the controlled hero from behind on the main camera; the mouse turns it around the hero.
/// PlayerMethods.SetCamera adds it to the main camera and CharacterManager gives it its target.
/// </summary>
public class TP_Camera : MonoBehaviour {
	
	public static TP_Camera Instance;
	
	public Transform TargetLookAt;
	public float Distance = 5f;
	public float X_MouseSensitivity = 5f;
	public float Y_MouseSensitivity = 5f;
	public float Y_MinLimit = -40f;
	public float Y_MaxLimit = 80f;
	
	float mouseX;
	float mouseY = 10f;
	
	void Awake(){
		Instance = this;
	}
	
	void LateUpdate(){
		if(TargetLookAt == null){
			return;
		}
		
		mouseX += Input.GetAxis("Mouse X") * X_MouseSensitivity;
		mouseY = Mathf.Clamp(mouseY - Input.GetAxis("Mouse Y") * Y_MouseSensitivity, Y_MinLimit, Y_MaxLimit);
		
		Quaternion rotation = Quaternion.Euler(mouseY, mouseX, 0);
		transform.position = TargetLookAt.position + rotation * new Vector3(0, 0, -Distance);
		transform.LookAt(TargetLookAt);
	}
}
