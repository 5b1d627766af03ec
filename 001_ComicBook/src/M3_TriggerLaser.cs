/*
 * When a ShootObject-tagged collider enters, this trigger ends the sibling LaserShot at it, calls
 * its M5_LaserBoxTarget.WasHit and parents it here. A collider named rotor gets the same end point
 * and M3_LaserPropeller.WasHit.
 */
using UnityEngine;

public class M3_TriggerLaser : MonoBehaviour {

	void OnEnable()
	{
		
	}
	
	void OnTriggerEnter(Collider trigger)
	{
		if(trigger.tag == "ShootObject")
		{			
			transform.parent.transform.FindChild("LaserShot").GetComponent<LaserShot>().endPoint = trigger.transform.position;
			trigger.GetComponent<M5_LaserBoxTarget>().WasHit();
			trigger.transform.parent = this.transform;
		}
		else if(trigger.name == "rotor")
		{
			transform.parent.transform.FindChild("LaserShot").GetComponent<LaserShot>().endPoint = trigger.transform.position;
			trigger.GetComponent<M3_LaserPropeller>().WasHit();
		}
	}
}
