using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*!	\file GUICheckBox.cs
	 *	\brief Check Box
	 */
	
	/*!	\brief A GUI Check Box.  When toggled it will invoke the registered
	 *		ToggleDelegate with the new selection state
	 */
	[AddComponentMenu("")]
	public class GUICheckBox : AGUIComponent
	{
		[SerializeField]
		private string label = "";
		
		[SerializeField]
		private bool selected;
		
		/*!	\brief The delegate invoked when the check box is toggled */
		public event Delegates.BoolDelegate ToggleDelegate;
		
		/*!	\brief This is what draws this GUICheckBox */
		public override void Draw (Vector2 cumulativeOffset)
		{
			Rect compSize = GetComponentSize();
			compSize.x += cumulativeOffset.x;
			compSize.y += cumulativeOffset.y;
			
			// GUI.Toggle returns the new state, so the delegate fires only on a real change and
			// Selected stays in step with what is shown.
			bool newSelected = GUI.Toggle(compSize, Selected, Label, Style);
			if (newSelected != Selected) {
				// Selected is assigned before the delegate runs, so the handler sees the new
				// state.
				Selected = newSelected;
				if (ToggleDelegate != null) {
					ToggleDelegate(this, Selected);
				}
			}
		}
		
		/*!	\brief Returns the default toggle style object for the component */
		public override GUIStyle DefaultStyle {
			get { return Skin.toggle; }
		}
		
		/*!	\brief Gets/Sets the label for the check box GUIComponent */
		public string Label {
			get { return label; }
			set { label = value; }
		}
		
		/*!	\brief Gets/Sets the selection state for the GUIComponent */
		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
	}
}
