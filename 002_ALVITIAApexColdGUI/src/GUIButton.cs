using System;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*!	\file GUIButton.cs
	 *	\brief Button
	 */
	
	/*!	\brief A GUI Button.  When clicked it will invoke the registered
	 *		ButtonDelegate
	 */
	[AddComponentMenu("")]
	public class GUIButton : AGUIComponent
	{
		[SerializeField]
		private string label = "";
		
		/*!	\brief Delegate which is invoked when the button is clicked */
		public event Delegates.VoidDelegate ButtonDelegate;

		/// <summary>
		/// The on-screen position from the last Draw, in GUI coordinates including the cumulative
		/// offset.
		/// </summary>
		public float screenX;
		public float screenY;

		/*! \brief This is what draws this GUIButton */
		public override void Draw(Vector2 cumulativeOffset)
		{
			Rect compSize = GetComponentSize();
			compSize.x += cumulativeOffset.x;
			compSize.y += cumulativeOffset.y;

			screenX = compSize.x;
			screenY = compSize.y;

			// GUI.Button returns true on the frame the click is released, and the delegate runs
			// only if it has a subscriber.
			if (GUI.Button(compSize, Label, Style)) {
				if (ButtonDelegate != null) {
					ButtonDelegate(this);
				}
			}
		}
		
		/*!	\brief Returns the default button style object for the component */
		public override GUIStyle DefaultStyle {
			get { return Skin.button; }
		}
		
		/*!	\brief Gets/Sets the label for the button GUIComponent */
		public string Label {
			get { return label; }
			set { label = value; }
		}
	}
}
