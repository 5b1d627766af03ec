/*
 * Tags the object as Bridge, shows it and enables its collider. After a random 0.3–0.7 s delay it
 * drops the object to local y -0.756757 over two seconds with a bounce.
 */
using UnityEngine;
using System.Collections;

public class M1_Bridge : MonoBehaviour {

	public bool start  = false;

	int startTime = 0;

	float ranNum;

	void Start () {
		gameObject.tag = "Bridge";
		renderer.enabled = true;
		collider.enabled = true;
		ranNum = Random.Range(0.3f, 0.7f);
		iTween.MoveTo(gameObject, iTween.Hash("islocal" , true , "delay" , ranNum, "y",  -0.756757,
											"time", 2f, "easetype", iTween.EaseType.easeOutBounce));
		StartCoroutine(PlaySound());
	}

	private IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(ranNum);
	}

}
