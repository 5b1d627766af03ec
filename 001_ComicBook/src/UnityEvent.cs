using UnityEngine;
using System.Collections;

/// <summary>
/// Registry of listeners that dispatchEvent calls by method name through SendMessage.
/// </summary>
public class UnityEvent : MonoBehaviour {

    public int index;
    /// <summary>
    /// Value that decides if an event will fire or not, if a component is disabled, no events can fire in the component
    /// </summary>
	public bool eventEnabled = true;
	
	/// <summary>
	/// A listener is identified by all three fields together. The same target can register several
	/// functions or types.
	/// </summary>
	protected struct listener 
	{
		public GameObject target;
		public string functionName;
		public string type;

		public listener(GameObject t, string f, string typ)
		{
			target = t;
			functionName = f;
			type = typ;
		}
	}
	
	protected ArrayList listeners = new ArrayList();
	
    /// <summary>
    /// Value that decides if any events can fire or not, if true all events will fire as usual
    /// </summary>
	public static bool globalEventFlag = true;
	
	/// <summary>
	/// The number of listeners
	/// </summary>
	public int listenerCount
	{
		get{return listeners.Count;}
	}

    /// <summary>
    /// Adds a new listener to the list of listeners
    /// </summary>
    /// <param name="target">A GameObject that possesses the function</param>
    /// <param name="functionName">The name of the function you wish to call</param>
    /// <param name="type">The type of event</param>
	public void addListener(GameObject target, string functionName, string type)
	{
		// A repeat of an existing target, function and type triple is ignored with a warning.
		if(getListener(target,functionName,type) == -1)
		{
			listeners.Add(new listener(target, functionName, type));
		}
		else
		{
            Debug.LogWarning("Ignored add listener because listener already existed");
		}
	}

    /// <summary>
    /// Removes a listener from the listener list
    /// </summary>
    /// <param name="target">A GameObject that possesses the function</param>
    /// <param name="functionName">The name of the function</param>
    /// <param name="type">The type of the event</param>
	public void removeListener(GameObject target, string functionName, string type)
	{
		int index = getListener(target, functionName, type);
		if(index != -1)
		{
			listeners.RemoveAt(index);
		}
	}
	protected int getListener(GameObject target, string functionName, string type)
	{
		for(int i = 0; i != listeners.Count; i++)
		{
			listener temp = (listener)listeners[i];
			if(temp.target == target && functionName == temp.functionName && temp.type == type)
			{
				return i;
			}
		}
		return -1;
		
	}
    /// <summary>
    /// Dispatches an event
    /// </summary>
    /// <param name="type">The type of the event</param>
	public void dispatchEvent(string type)
	{
        // Both must be true. globalEventFlag is static, so it silences every UnityEvent at once.
        if (eventEnabled && globalEventFlag)
        {
            for (int i = 0; i < listeners.Count; i++)
            {

                listener temp = (listener)listeners[i];
                if (temp.type == type)
                {
                    try
                    {
                        // Each receiver gets an EventDetails with this GameObject, the type and
                        // this component. Any exception, for example from a destroyed target,
                        // removes that listener.
                        temp.target.SendMessage(temp.functionName, new EventDetails(gameObject, type, this));
                    }
                    catch
                    {
                        removeListener(temp.target, temp.functionName, temp.type);
                        // The next listener moved into this index.
                        i--;
                    }

                }
            }
        }
	}
}
