/*
 * Sits on a playable character and turns its trigger contacts and controller hits into
 * DataMissions flags and one-off effects. The trigger callbacks track plates, the finish, death
 * zones and the boss ray. OnControllerColliderHit handles platforms, wheels, teeth, bridges,
 * pushable objects, rotors, InvisiblePlate and b_platform objects. PushBox and CantPush set
 * IsPushing on every contact, and LateUpdate clears it 0.2 seconds after the last one.
 */
using UnityEngine;
using System.Collections;

public class TP_Trigger : MonoBehaviour {
	public static TP_Trigger Instance;
	private GameObject Girl;
	private float lastHitTime;

	private void Awake()
	{
		// If several characters carry this component, Instance holds whichever one woke last.
		Instance = this;
	}

	private void OnTriggerEnter(Collider trigger)
	{
		switch(trigger.name)
		{
		case "triggerPlate_1":
			// playOneTime limits the voice line to the first entry.
			if(!DataMissions.Instance.playOneTime)
				M2_VoiceStorage.Instance.PlaySound(gameObject, M2_VoiceStorage.Instance.v_m2_G5);
			DataMissions.Instance.playOneTime = true;
			break;
		case "triggerFinish":
			DataMissions.Instance.outroTriggerM2 = true;
			break;
		case "DeathSound":
			// Handles the scream the same way as DeathSound, chosen by this character's own tag.
			TP_Camera.Instance.enabled = false;
			if(tag == "Boy")
				EffectsSoundsStorage.Instance.PlaySound(transform.FindChild("SoundVoices").gameObject, EffectsSoundsStorage.Instance.eff_BoyAhhh);
			if(tag == "Girl")
				EffectsSoundsStorage.Instance.PlaySound(transform.FindChild("SoundVoices").gameObject, EffectsSoundsStorage.Instance.eff_GirlAhhh);
			break;
		}
	}

	private void OnTriggerStay(Collider trigger)
	{
		switch(trigger.tag)
		{
		case "TriggerPlate":
			DataMissions.Instance.isInTriggerPlate = true;
			// Only the first plate entered is kept; leaving clears isInTriggerPlate but not this
			// field.
			if(DataMissions.Instance.triggerPlate == null)
				DataMissions.Instance.triggerPlate = trigger.gameObject;
			break;
		}

		switch(trigger.name)
		{
		case "BossRaycast":
			// An invisible girl is not counted as inside the boss ray.
			if(PlayerMethods.Instance.IsInvisible && tag == "Girl")
				DataMissions.Instance.isInBossRay = false;
			else
				DataMissions.Instance.isInBossRay = true;
			break;
		}
	}

	private void OnTriggerExit(Collider trigger)
	{
		switch(trigger.tag)
		{
		case "TriggerPlate":
			DataMissions.Instance.isInTriggerPlate = false;
			break;
		}

		switch(trigger.name)
		{
		case "BossRaycast":
			DataMissions.Instance.isInBossRay = false;
			break;
		}
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Records the platform's parent while grounded, which DeathPlatform uses as the respawn
		// plate.
		if (hit.gameObject.name.Contains("platform"))
			if(GetComponent<CharacterController>().isGrounded)
				DataMissions.Instance.lastTouchPlate = hit.gameObject.transform.parent.gameObject;

		DataMissions.Instance.hitMeshGO = hit.gameObject;
		
		if(hit.gameObject.name.Contains("wheel"))
		{
			if(hit.gameObject.name == "collider")
				return;

			// Stepping onto a different wheel restarts the previous one's iTween (on the wheel or
			// its grandparent) and its sound, so only one wheel is stopped at a time.
			if(DataMissions.Instance.wheelHit != null && DataMissions.Instance.wheelHit != hit.gameObject)
			{
				if(DataMissions.Instance.wheelHit.GetComponent<iTween>() != null)
					DataMissions.Instance.wheelHit.GetComponent<iTween>().isRunning = true;
				else
					DataMissions.Instance.wheelHit.transform.parent.parent.GetComponent<iTween>().isRunning = true;
				if (DataMissions.Instance.wheelHit.audio != null)
					DataMissions.Instance.wheelHit.audio.Play();
				DataMissions.Instance.wheelHit = null;
			}

			// The wheel now touched is paused and silenced; touching the same wheel again changes
			// nothing.
			if(DataMissions.Instance.wheelHit == null)
			{
				DataMissions.Instance.wheelHit = hit.gameObject;
				if(DataMissions.Instance.wheelHit.GetComponent<iTween>() != null)
				{
					if (DataMissions.Instance.wheelHit.audio != null)
						DataMissions.Instance.wheelHit.audio.Stop();
					DataMissions.Instance.wheelHit.GetComponent<iTween>().isRunning = false;
				}
				else
				{
					if (DataMissions.Instance.wheelHit.audio != null)
						DataMissions.Instance.wheelHit.audio.Stop();
					DataMissions.Instance.wheelHit.transform.parent.parent.GetComponent<iTween>().isRunning = false;
				}
			}
		}

		if(hit.gameObject.name.Contains("tooth") && hit.gameObject.tag == "Tooth")
		{
			if(DataMissions.Instance.toothHit == null)
				DataMissions.Instance.toothHit = hit.gameObject;
		}

		if(hit.gameObject.name == "bridge_part_37" && GetComponent<CharacterController>().isGrounded)
		{
			DataMissions.Instance.activCharTag = gameObject.tag;
			// Renaming the piece stops this branch from firing again, and activCharTag remembers
			// who started the first cut scene, since the second needs the other character.
			hit.gameObject.name = "CutSceneF";	
			DataMissions.Instance.isFirstCutScene = true;
		}
		if(hit.gameObject.name == "bridge_part_38" && DataMissions.Instance.activCharTag != gameObject.tag && GetComponent<CharacterController>().isGrounded)
		{
			hit.gameObject.name = "CutSceneS";
			DataMissions.Instance.isSecondCutScene = true;
		}

		if(hit.gameObject.tag == "Bridge" )
		{
			hit.gameObject.GetComponent<M1_Bridge>().start = true;
			hit.gameObject.tag = "Null";
		}

		// In mission_2, walking forward into a non-kinematic rigidbody lets the boy push it, while
		// the girl only turns toward it.
		if(TP_Animator.Instance.MoveDirection == TP_Animator.Direction.Forward && hit.gameObject.rigidbody != null && !hit.gameObject.rigidbody.isKinematic && Application.loadedLevelName == "mission_2")
		{
			if (tag == "Boy") 
				PushBox(hit);

			if (tag == "Girl")
				CantPush(hit);				
		}

		if(tag == "Boy" && hit.gameObject.name == "pushBox")
		{
			// Plays the voice line on every hit while the boy is in the Jumping state.
			if(TP_Animator.Instance.State == TP_Animator.CharacterState.Jumping)
				M2_VoiceStorage.Instance.PlaySound(transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_B3);
		}

		if(hit.gameObject.name == "rotor" && hit.gameObject.GetComponent<MeshCollider>().convex)
		{
			ParticlesEffects.Instance.Effect(ParticlesEffects.Instance.teleportBox, hit.transform.position);
			// Knocks the character back 3 units along its own backward axis over half a second.
			iTween.MoveTo(gameObject, iTween.Hash("position",transform.TransformPoint(0,0,-3), "time", 0.5f));
			EffectsSoundsStorage.Instance.PlaySound(hit.transform.parent.gameObject, EffectsSoundsStorage.Instance.eff_ForceFieldPushBack);
		}

		if(hit.gameObject.name == "InvisiblePlate")
		{
			TP_Camera.Instance.enabled = false;
			// Every child of the plate's parent turns half transparent and loses its collider, and
			// the camera stops following.
			foreach(Transform p in hit.transform.parent.transform)
			{
				p.renderer.material.shader = Shader.Find("Transparent/Diffuse");
				iTween.ColorTo(p.gameObject, iTween.Hash("a", 0.5f, "time", 0.5f));
				p.collider.enabled = false;
			}
		}

		// Each hit reassesses the boss ray: touching its collider or a b_platform counts as inside
		// unless the girl is invisible, and hitting anything else clears the flag.
		if(hit.gameObject.name == "boss_ray_collider" || hit.gameObject.name == "b_platform")
		{
			if(PlayerMethods.Instance.IsInvisible && tag == "Girl")
				DataMissions.Instance.isInBossRay = false;
			else
				DataMissions.Instance.isInBossRay = true;

			if(hit.gameObject.name == "b_platform")
			{
				DataMissions.Instance.isStealingEnergy = true;
				if(hit.transform.parent.GetComponent<M5_BateryEnergy>() != null)
					hit.transform.parent.GetComponent<M5_BateryEnergy>().isStealing = true;
			}
			else
			{
				DataMissions.Instance.isStealingEnergy = false;
			}
		}
		else
		{
			DataMissions.Instance.isInBossRay = false;
		}
	}

	private void PushBox(ControllerColliderHit hit)
	{
		if(!hit.gameObject.name.Contains("push"))
			return;

		lastHitTime = Time.time;
		
		TP_Animator.Instance.IsPushing = true;
		
		// Only the horizontal part of the move is used: a moveDirection of (0.6, -0.2, 0.8) with
		// pushPower 2 gives a velocity of (1.2, 0, 1.6).
		Vector3 forceDirection =  new Vector3(hit.moveDirection.x, 0f, hit.moveDirection.z);
		hit.gameObject.rigidbody.velocity =forceDirection * DataMissions.Instance.pushPower;
		
		
		Vector3 targetDir = hit.gameObject.transform.position - transform.position;
		Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
		// Zeroing x and z keeps only the turn about the vertical axis, so the character faces the
		// box without tilting.
		targetRotation = new Quaternion(targetRotation.x * 0, targetRotation.y, targetRotation.z * 0, targetRotation.w);
		gameObject.transform.rotation = targetRotation;
		
		EffectsSoundsStorage.Instance.PlaySound(hit.gameObject, EffectsSoundsStorage.Instance.eff_PushBox);
	}

	private void LateUpdate()
	{
		// Example: with the last push contact at 10.0 seconds, IsPushing is cleared on the first
		// frame after 10.2.
		if(Time.time - lastHitTime > 0.2f)
			TP_Animator.Instance.IsPushing = false;
	}

	private void CantPush(ControllerColliderHit hit)
	{
		// A push goes on frame after frame; its voice line is started only when it begins.
		bool pushStarts = !TP_Animator.Instance.IsPushing;

		lastHitTime = Time.time;
		
		TP_Animator.Instance.IsPushing = true;
		
		
		Vector3 targetDir = hit.gameObject.transform.position - transform.position;
		Quaternion targetRotation = Quaternion.LookRotation(targetDir, Vector3.up);
		targetRotation = new Quaternion(targetRotation.x * 0, targetRotation.y, targetRotation.z * 0, targetRotation.w);
		gameObject.transform.rotation = targetRotation;
		
		if(pushStarts)
			StartCoroutine(PlayGirlSound());
	}
	
	IEnumerator PlayGirlSound()
	{
		yield return new WaitForSeconds(0.5f);
		// The line is skipped if the girl has left the ground during the half-second wait.
		if(GetComponent<CharacterController>().isGrounded)
		M2_VoiceStorage.Instance.PlaySound(transform.FindChild("SoundVoices").gameObject, M2_VoiceStorage.Instance.v_m2_G3);
	}
}
