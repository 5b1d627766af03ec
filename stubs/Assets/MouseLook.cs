// Stand-in for the Standard Assets MouseLook script: turns its transform with the mouse, yaw with
// "Mouse X" and pitch (limited) with "Mouse Y".
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	float sensitivityX = 15f;
	float sensitivityY = 15f;
	float minimumY = -60f;
	float maximumY = 60f;
	float rotationY;

	// Picks up the pitch the transform already has, so turning on the script does not snap the view.
	void OnEnable()
	{
		float pitch = transform.localEulerAngles.x;
		if (pitch > 180f) pitch -= 360f;
		rotationY = Mathf.Clamp(-pitch, minimumY, maximumY);
	}

	void Update()
	{
		float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
		transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
	}
}
