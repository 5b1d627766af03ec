using UnityEngine;
using System.Collections;

	/// <summary>
	/// Singleton set in Awake; Instance throws if read before then.
	/// </summary>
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
		
		/// <summary>
		/// Stored as pairs: a name at an even index and its expiry time at the next index.
		/// </summary>
		private ArrayList arrayOfPrefabs = new ArrayList();
		private ArrayList _arrayOfPrefabs = new ArrayList();
			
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
		// Naming each clone by its instance ID lets GameObject.Find locate it later.
		prefabEffect.name = prefabEffect.GetInstanceID().ToString();
		arrayOfPrefabs.Add(prefabEffect.name);
		arrayOfPrefabs.Add(Time.time+sec);
	}	

public Transform Effect(Transform Eff, Vector3 pos){
		prefabEffect = Instantiate (Eff, pos, Quaternion.identity) as Transform;
		prefabEffect.name = prefabEffect.GetInstanceID().ToString();
		_arrayOfPrefabs.Add(prefabEffect.name);
		return prefabEffect;
	}

public void DestroyEffect(){
	while(_arrayOfPrefabs.Count > 0){
			Destroy(GameObject.Find(_arrayOfPrefabs[0].ToString()));
			_arrayOfPrefabs.RemoveAt(0);
	}
}

/// <summary>
/// Checks only the first pair and destroys at most one effect per frame. Both entries are removed
/// together to keep the pairs aligned.
/// </summary>
void LateUpdate (){
	if(arrayOfPrefabs.Count >0)
	if(Time.time >= (float)arrayOfPrefabs[1]){	
		Destroy(GameObject.Find(arrayOfPrefabs[0].ToString()));
		arrayOfPrefabs.RemoveAt(0);
		arrayOfPrefabs.RemoveAt(0);
	}
}
}
