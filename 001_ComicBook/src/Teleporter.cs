/*
 * Drives a teleporter pad, the parent object, from trigger events. Start loads the teleporter clip
 * here and stops it at once, so it plays only on entry, when the parent's eff_idle emitter gives
 * way to eff_teleport. While something stays inside, a DataMissions flag chosen by the parent's
 * name, TeleporterOne or TeleporterTwo, is set at each physics step. Exit clears that flag and
 * restores the idle effect.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {

	GameObject master;

	void Start(){
		
		EffectsSoundsStorage.Instance.PlaySound(this.gameObject, EffectsSoundsStorage.Instance.eff_Teleporter);
		this.gameObject.audio.Stop();
		master = transform.parent.gameObject;
		master.transform.FindChild("eff_idle").particleEmitter.emit = true;
	}
	
	void OnTriggerEnter(Collider trigger){
		this.gameObject.audio.Play();
		master.transform.FindChild("eff_idle").particleEmitter.emit = false;
		master.transform.FindChild("eff_teleport").particleEmitter.emit = true;
	}
	
	void OnTriggerStay(Collider trigger){
		
		if (master.name == "TeleporterOne"){
			DataMissions.Instance.isInTeleportOne = true;
		}
		if (master.name == "TeleporterTwo"){
			DataMissions.Instance.isInTeleportTwo = true;
		}
	}
	
	void OnTriggerExit(Collider trigger){
		this.gameObject.audio.Stop();
		master.transform.FindChild("eff_idle").particleEmitter.emit = true;
		master.transform.FindChild("eff_teleport").particleEmitter.emit = false;
		if (master.name == "TeleporterOne"){
			DataMissions.Instance.isInTeleportOne = false;
		}
		if (master.name == "TeleporterTwo"){
			DataMissions.Instance.isInTeleportTwo = false;
		}
	}
}
