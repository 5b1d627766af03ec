/*
 * Spins a rotor about its local Z axis at MAX_SpeedRotation degrees per second. While the left
 * mouse button is held after WasHit, the speed drops by 3 per frame; after release it climbs back
 * by 1 per frame up to 500. Reaching zero stops the loop sound and moves the rotor to the Ignore
 * Raycast layer with a non-convex collider, and after about delay seconds it starts again.
 */
using UnityEngine;

public class M3_LaserPropeller : MonoBehaviour
{
	public float MAX_SpeedRotation = 500f;
	
	private bool wasHit;
	private float lastTime;
	private float delay = 10f;
	private bool isRotating = true;
	
	void Start()
	{
		gameObject.AddComponent<Rigidbody>().isKinematic = true;
		GetComponent<MeshCollider>().convex = true;
		
		SoundRotor();
	}
	
	void SoundRotor()
	{	
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_Rotor);
		audio.loop = true;
	}

	public void WasHit()
	{
		wasHit = true;
	}
	
	void LateUpdate()
	{
		if(Input.GetKey(KeyCode.Mouse0))
		{
			if(wasHit && MAX_SpeedRotation > 0)
				MAX_SpeedRotation -= 3;
			
			if(MAX_SpeedRotation <= 0)
				audio.Stop();
			
			// While the rotor is stopped, holding the button keeps moving the restart time
			// forward.
			if(lastTime != 0)
				lastTime = Time.time;
		}
		else if(!Input.GetKey(KeyCode.Mouse0))
		{
			if(MAX_SpeedRotation > 1)
				wasHit = false;
			
			if(!wasHit && MAX_SpeedRotation < 500)
				MAX_SpeedRotation += 1;
		
			if(MAX_SpeedRotation <= 0 && isRotating)
			{
				audio.Stop();
				
				MAX_SpeedRotation = 0;
				
				gameObject.layer = 2;
				GetComponent<MeshCollider>().convex = false;
				
				lastTime = Time.time;
				isRotating = false;
			}		
		}

		// Both sides are rounded to whole seconds, e.g. lastTime 12.3 gives 22, which is matched
		// once Time.time reaches 21.5.
		if(lastTime > 0 && Mathf.RoundToInt(lastTime + delay) == Mathf.RoundToInt(Time.time))
		{
			wasHit = false;
			lastTime = 0;	
			isRotating = true;
		
			gameObject.layer = 0;
			GetComponent<MeshCollider>().convex = true;
			
			audio.Play();
		}
		
		transform.Rotate(new Vector3(0, 0, MAX_SpeedRotation) * Time.deltaTime);
	}
}
