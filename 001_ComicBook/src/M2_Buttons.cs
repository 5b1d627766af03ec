/*
 * Quiz button that reacts to the mouse only while the active character is on the trigger plate and
 * within 3 units. A click checks the last character of the child "text" texture's name: "0" is
 * correct and anything else is wrong. A correct click locks the sibling buttons, removes the
 * trigger plate and awards 15 points. It then lifts the previous plate, carrying the box and the
 * Boy, up to this button's plate.
 */
using UnityEngine;
using System;
using System.Collections;

public class M2_Buttons : MonoBehaviour 
{
	/// <summary>
	/// Correct sets this on every sibling button, so the group ignores hovers and clicks after one
	/// right answer.
	/// </summary>
	public bool stopExec;
	
	void Start () 
	{
		transform.FindChild("text").renderer.material.shader = Shader.Find("Transparent/Diffuse");
		Destroy(transform.FindChild("text").collider);
	}
	
	void OnMouseEnter()
	{
		if(DataMissions.Instance.isInTriggerPlate && !stopExec &&
			Vector3.Distance(DataMissions.Instance.activCharacter.transform.position, transform.position) < 3)
		{
			renderer.material.shader = Shader.Find("Self-Illumin/Diffuse");
		}
	}

	void OnMouseExit()
	{
		renderer.material.shader = Shader.Find("Diffuse");
	}

	void OnMouseDown()
	{
		if(DataMissions.Instance.isInTriggerPlate && !stopExec &&
			Vector3.Distance(DataMissions.Instance.activCharacter.transform.position, transform.position) < 3)
		{
			EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_BtnClick);
			
			char[] textureNameChars = transform.FindChild("text").renderer.material.mainTexture.name.ToCharArray();

			string textureName = "";

			for(int i = 0; i < textureNameChars.Length; i++)
			{
				textureName += textureNameChars[i];
			}

			// A texture name ending in "0" leads to Correct, and any other last character leads to
			// Wrong.
			if(textureName.Substring(textureNameChars.Length-1) == "0")
			{
				StartCoroutine(Correct());
			}
			else
			{
				StartCoroutine(Wrong());
			}
		}
	}
	
	private IEnumerator Correct()
	{
		foreach(Transform child in transform.parent.transform)
		{
			if(child.name.Contains("simond_btn_"))
			{
				child.GetComponent<M2_Buttons>().stopExec = true;
			}
		}
		
		Destroy(DataMissions.Instance.triggerPlate);
		DataMissions.Instance.triggerPlate = null;
		
		renderer.material.shader = Shader.Find("Diffuse");
		
		PlayerStats.getInstance().points += 15;
		
		// The grandparent's name gives this plate's index, so "plate_3" gives 3 and plate_2 is the
		// one moved.
		GameObject prevPlate = GameObject.Find("plate_" + (Convert.ToInt32(gameObject.transform.parent.parent.name.Substring(6)) - 1)).gameObject;
		
		// Parenting the box, the Boy-tagged character and the matching char_plate target to that
		// plate makes them ride along with its tween; only the box and the Boy are unparented
		// afterwards.
		GameObject.Find("pushBox").transform.parent = prevPlate.transform;
		GameObject.FindWithTag("Boy").transform.parent = prevPlate.transform;
		GameObject.Find("Targets/char_plate_" + (Convert.ToInt32(gameObject.transform.parent.parent.name.Substring(6)) - 1)).transform.parent = prevPlate.transform;
		
		PlayerMethods.Instance.SetCamera(false);
		
		PlayerMethods.Instance.MoveGOToTarget(Camera.mainCamera.gameObject,
		GameObject.Find("cam_plate_" + transform.parent.parent.name.Substring(6)).gameObject, 1);
		
		yield return new WaitForSeconds(1);
		
		// plate_0 advances 0.9 local units in z and any other plate 1.8, each rising to this
		// plate's height over three seconds.
		if(prevPlate.name == "plate_0")
		{
		iTween.MoveTo(prevPlate, iTween.Hash("y", gameObject.transform.parent.parent.transform.position.y, "z", prevPlate.transform.localPosition.z + 0.9f, 
			"time", 3f, "islocal", true));
		}
		else
		{
		iTween.MoveTo(prevPlate, iTween.Hash("y", gameObject.transform.parent.parent.transform.position.y, "z", prevPlate.transform.localPosition.z + 1.8f, 
			"time", 3f, "islocal", true));	
		}
		
		EffectsSoundsStorage.Instance.PlaySound(prevPlate, EffectsSoundsStorage.Instance.eff_PlatformMove);
		
		yield return new WaitForSeconds(3);
		
		GameObject.Find("pushBox").transform.parent = null;
		GameObject.FindWithTag("Boy").transform.parent = null;
		
		PlayerMethods.Instance.SetCamera(true);
		
		CharacterManager.Instance.SwitchCharacter();
	}
	
	private IEnumerator Wrong()
	{
		EffectsSoundsStorage.Instance.PlaySound(gameObject, EffectsSoundsStorage.Instance.eff_ButtonWrong);
		// Each wrong click costs 5 points, and stopExec stays false, so the player can try again.
		PlayerStats.getInstance().points -= 5;
		Debug.Log("wrong answer");
		yield return new WaitForSeconds(0);
	}
	
}
