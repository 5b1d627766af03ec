/*
 * Bundles a target object, a type string and a UnityEvent into one value that is copied on
 * assignment.
 */
using UnityEngine;

public struct EventDetails {
	public GameObject target;
	public string type;
	public UnityEvent unityEvent;
	
	public EventDetails(GameObject _target, string _type, UnityEvent _unityEvent) {
		target = _target;
		type = _type;
		unityEvent = _unityEvent;
	}
}
