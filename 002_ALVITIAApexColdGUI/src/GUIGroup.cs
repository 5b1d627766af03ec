using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*!	\file GUIGroup.cs
	 *	\brief Basic GUI Container
	 */
	
	/*!	\brief Basic GUI Container */
	[AddComponentMenu("")]
	public class GUIGroup : AGUIContainer
	{
		/*!	\brief Returns the default group style object for the component */
		public override GUIStyle DefaultStyle {
    	    // A group draws no control of its own, and the label style serves only as the default
    	    // style.
    	    get { return Skin.label; }
    	}
	}
}
