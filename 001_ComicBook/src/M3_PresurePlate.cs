using UnityEngine;

/// <summary>
/// Lowers its parent plate while a collider stays on it and counts each distinct object that first
/// steps on it for points.
/// </summary>
public class M3_PresurePlate : MonoBehaviour
{
	void Start()
	{
		// Unity only lets a mesh collider act as a trigger against other mesh colliders when it is
		// convex.
		GetComponent<MeshCollider>().convex=true;
	}
	
	void OnTriggerEnter(Collider trigger)
	{
		// Points go only to objects not yet listed, so stepping on again scores nothing, but the
		// sound plays every time.
		if(Utils.indexOfGameObject(DataMissions.Instance.lastTriggersPlatforms,trigger.gameObject) == -1)
		{
			// Writes at cTrigger with no bound check, so the shared array must have room for every
			// distinct object of one load of the mission (M3_Script starts cTrigger at 0).
			DataMissions.Instance.lastTriggersPlatforms[DataMissions.Instance.cTrigger] = trigger.gameObject;
			DataMissions.Instance.cTrigger++;
			PlayerStats.getInstance().points += 15;
		}
		EffectsSoundsStorage.Instance.PlaySound(trigger.gameObject, EffectsSoundsStorage.Instance.eff_StoneMoveDown);
	}
	
	void OnTriggerStay(Collider trigger)
	{
		// Plates on the right road sink to -2, others only to -1.3, at 0.5 units per second.
		if(transform.parent.parent.name == "right_road")
		{
			if(transform.parent.localPosition.y>-2f) 
			    transform.parent.Translate(new Vector3(0f,-0.5f,0f)*Time.deltaTime);		
		}
		else
		{	
			if(transform.parent.localPosition.y>-1.3f) 
			    transform.parent.Translate(new Vector3(0f,-0.5f,0f)*Time.deltaTime);
		}
		// Wakes kinematic bodies so they fall with the sinking plate; exit makes them kinematic
		// again.
		if(trigger.gameObject.rigidbody != null && trigger.gameObject.rigidbody.isKinematic)
		{
			trigger.gameObject.rigidbody.isKinematic = false;
			trigger.gameObject.rigidbody.WakeUp();
		}
	}
	
	void OnTriggerExit(Collider trigger)
	{
		if(trigger.gameObject.rigidbody != null && !trigger.gameObject.rigidbody.isKinematic)
		{
			trigger.gameObject.rigidbody.isKinematic = true;
			trigger.gameObject.rigidbody.WakeUp();
		}
	}
}
