using UnityEngine;
using System.Collections;

//animates the mession view part. spins the platforms around
public class PlayerPlatformSpinner : MonoBehaviour {


	
	void Start () {
		spin();
	}



	//this script is used on the mission intoduction to move our platforms around, so we loop every 5 seconds to get the full dose of hype from players
	void spin(){
		Hashtable itweenParmas = new Hashtable();
		itweenParmas.Add("y",90.0f);
		itweenParmas.Add("easetype",iTween.EaseType.linear);
		itweenParmas.Add("time",5f);
		// oncomplete calls spin again, so the platform keeps turning 90 degrees every 5 seconds
		// for as long as the object exists.
		itweenParmas.Add("oncomplete","spin");
		iTween.RotateAdd(gameObject,itweenParmas);
	}
}
