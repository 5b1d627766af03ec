/*
 * Makes the rigidbody kinematic on its first collision, so physics stops moving it.
 */
using UnityEngine;

public class CharacterInactive : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision)
	{
		gameObject.rigidbody.isKinematic = true;
	}
}
