using System;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file GUILayoutAligned.cs
	 * 	\brief GUI aligned base layout
	 */
	
	/*! \brief Very basic GUI Layout, each child is set to its own position.  This is the base
	 *		class for other layouts that are variations of this one.
	 */
	[Serializable]
	public abstract class AGUILayoutAligned : AGUILayout
	{
		/*! \brief Number of pixels separating each element */
		[SerializeField]
		private float gap = 0;
		
		/*! \brief Returns or sets the amount of gap, in pixels, between items in the container */
		public float Gap
		{
			// Gap is in pixels and is read by the derived layouts.
			get { return gap; }
			set { gap = value; }
		}
	}
}
