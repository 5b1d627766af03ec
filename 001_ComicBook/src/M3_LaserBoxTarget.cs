using UnityEngine;

public class M3_LaserBoxTarget : MonoBehaviour
{
	private bool shotDown;
	
	/// <summary>
	/// Boxes below a height of 2 are lifted while hit; higher ones are destroyed.
	/// </summary>
	public void WasHit()
	{
		if(transform.position.y < 2f)
		{
			rigidbody.isKinematic = true;
			transform.Translate(0, Time.deltaTime * 1f, 0);
		}
		else
		{
			shotDown = true;
			Destroy(gameObject);
		}
	}
	
	void Update()
	{
		// Releasing the mouse button lets go of a lifted box and returns it to physics.
		if(!Input.GetKey(KeyCode.Mouse0) && rigidbody.isKinematic)
		{
			rigidbody.isKinematic = false;
			rigidbody.mass = 1f;
			
			transform.parent = null;
			
			rigidbody.WakeUp();
		}
	}
	
	
	void OnDestroy()
	{
		// Only a box destroyed by a hit leaves the effect, not one destroyed with its scene.
		if(shotDown)
			ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, transform.position);
	}
}
