/*
 * Passes a message to Debug.Log only when running in the Unity editor.
 */
using UnityEngine;

public class Debuger {
	static public void Log(string str){
		if (!Application.isEditor) return;
		Debug.Log(str);
	}
}
