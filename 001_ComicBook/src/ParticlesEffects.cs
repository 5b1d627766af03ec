/*
 * Spawns effect prefabs at a position and removes them later. Timed effects are queued with an
 * expiry time that LateUpdate checks, and untimed ones are kept until DestroyEffect removes them
 * all. Instance returns the object set in Awake.
 */
using UnityEngine;
using System.Collections;

	public class ParticlesEffects : MonoBehaviour {
		private static ParticlesEffects instance;
		private Transform prefabEffect;
		
		public Transform teleportBox;
		public Transform lightingBolt;
		public Transform bossBullet;
		public Transform laserHit;
		public Transform invisibleEffect;
		public Transform idleEffect;
		public Transform dust;
		
		private ArrayList timedEffects = new ArrayList();
		private ArrayList untimedEffects = new ArrayList();
			
void Awake(){instance=this;
	}

public static ParticlesEffects Instance{
get{
	if(instance == null)	
	throw new System.Exception("Awake was not called yet!!!");
	
	return instance;
	}	
}		
			
public void Effect(Transform Eff,Vector3 pos,float sec){
		prefabEffect = Instantiate (Eff, pos, Quaternion.identity) as Transform;
		// The instance ID gives a name that GameObject.Find can use later to locate the copy for
		// destruction.
		prefabEffect.name = prefabEffect.GetInstanceID().ToString();
		timedEffects.Add(prefabEffect.name);
		timedEffects.Add(Time.time+sec);
	}	

public Transform Effect(Transform Eff, Vector3 pos){
		prefabEffect = Instantiate (Eff, pos, Quaternion.identity) as Transform;
		prefabEffect.name = prefabEffect.GetInstanceID().ToString();
		untimedEffects.Add(prefabEffect.name);
		return prefabEffect;
	}

public void DestroyEffect(){
	while(untimedEffects.Count > 0){
			Destroy(GameObject.Find(untimedEffects[0].ToString()));
			untimedEffects.RemoveAt(0);
	}
}

void LateUpdate (){
	if(timedEffects.Count >0)
	if(Time.time >= (float)timedEffects[1]){	
		Destroy(GameObject.Find(timedEffects[0].ToString()));
		timedEffects.RemoveAt(0);
		timedEffects.RemoveAt(0);
	}
}
}
