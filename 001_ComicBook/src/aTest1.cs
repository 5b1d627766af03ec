using UnityEngine;

/// <summary>
/// Empty behaviour with no logic; attaching it changes nothing.
/// </summary>
public class aTest1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
