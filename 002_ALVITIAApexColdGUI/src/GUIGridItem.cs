using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*!	\file GUIGridItem.cs
	 *	\brief Container item for GUISelectionGrid
	 */
	
	/*!	\brief Container item for GUISelectionGrid */
	[AddComponentMenu("")]
	public class GUIGridItem : AGUIContainer, IGUIGridItem
	{
		/*!	\brief The selected state of the button, don't change this manually,
		 * 		instead, send the Select method to GUISelectionGrid
		 */
		[HideInInspector]
		[SerializeField]
		bool selected;
		
		/*!	\brief Draw the GUIGridItem, which is just a button, but can
		 * 		contain other items
		 */
		public override void Draw(Vector2 cumulativeOffset)
		{
			// The button takes this item's input so the clicks do not reach the grid behind it.
			Rect compSize = GetComponentSize();
			compSize.x += cumulativeOffset.x;
			compSize.y += cumulativeOffset.y;
			
			// This GUI.Button does nothing, but it is necessary to offload the
			//		input events so that this GUIItem and the GUISelectionGrid
			//		don't try to reposition the entire grid
			if (GUI.Button(compSize, "", Style)) {
				// Tell the grid I was selected	
				(Parent as GUISelectionGrid).SelectGridItem(this);
			}
			
			// The children are drawn after the button so they appear on top of it.
			base.Draw(cumulativeOffset);
		}
		
		public override GUIStyle DefaultStyle {
			get { return Skin.button; }	
		}
		
		/*!	\brief Selected state of this GUIGridItem, don't change this manually,
		 *		instead, send the Select method to GUISelectionGrid
		 */
		public bool Selected {
			get { return selected; }	
			set { selected = value; }
		}
	}
}
