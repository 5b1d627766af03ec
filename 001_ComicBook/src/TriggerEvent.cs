using UnityEngine;

/// <summary>
/// Turns Unity trigger callbacks into UnityEvent dispatches.
/// </summary>
public class TriggerEvent : UnityEvent {

	public Collider trigger;
	
	/// <summary>
	/// OnTriggerEnter event, dispatches event "tEnter" when triggered by collider
	/// </summary>
	public void OnTriggerEnter(Collider col)
	{
		// Set before dispatch so that listeners can read the current collider through the sender.
		trigger = col;
		dispatchEvent(TRIGGER_ENTER);
	}
	
	/// <summary>
	/// OnTriggerStay event, dispatches event "tStay" when triggered by collider
	/// </summary>
	public void OnTriggerStay(Collider col)
	{
		trigger = col;
		dispatchEvent(TRIGGER_STAY);
	}
	
	/// <summary>
	/// OnTriggerExit event, dispatches event "tExit" when triggered by collider
	/// </summary>
	public void OnTriggerExit(Collider col)
	{
		trigger = col;
		dispatchEvent(TRIGGER_EXIT);
	}
	
	/// <summary>
	/// Listeners must register with these exact type strings.
	/// </summary>
	public static string TRIGGER_ENTER = "tEnter";
	
	public static string TRIGGER_STAY = "tStay";
	
	public static string TRIGGER_EXIT = "tExit";
}
