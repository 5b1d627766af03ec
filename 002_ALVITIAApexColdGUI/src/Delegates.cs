using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file Delegates.cs
	 *	\brief Delegates, delegates, delegates
	 */
	
	/*!	\brief Delegates for the ColdGUI library, which are no-ops for 
	 *		the library itself.  They are here as placeholders for users
	 *		of the library
	 */
	public class Delegates
	{
		/// <summary>
		/// Each delegate receives the component that raised it, followed by its new value where
		/// there is one.
		/// </summary>
		public delegate void VoidDelegate(IGUIComponent sender);
		public delegate void BoolDelegate(IGUIComponent sender, bool o);
		public delegate void FloatDelegate(IGUIComponent sender, float o);
		public delegate void IntDelegate(IGUIComponent sender, int o);
		public delegate void StringDelegate(IGUIComponent sender, string o);
		public delegate void Vector2Delegate(IGUIComponent sender, Vector2 o);
	}
}
