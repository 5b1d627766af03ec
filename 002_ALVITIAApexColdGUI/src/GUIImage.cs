using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*!	\file GUIImage.cs
	 *	\brief Image GUIComponent
	 */
	
	/*!	\brief An Image GUIComponent, specified by a texture2D */
	[AddComponentMenu("")]
	public class GUIImage : AGUIComponent {
		[SerializeField]
		private Texture2D source;
		
		/*!	\brief This is what draws this GUIImage */
		public override void Draw(Vector2 cumulativeOffset)
		{
			// With no texture, nothing is drawn.
			if (Source != null) {
				Rect compSize = GetComponentSize();
				compSize.x += cumulativeOffset.x;
				compSize.y += cumulativeOffset.y;

				GUI.DrawTexture(compSize, Source);
			}
		}

		/*!	\brief Returns the default style object for the component */
		public override GUIStyle DefaultStyle {
    	    get { return Skin.label; }
    	}
		
		/*!	\brief Gets/Sets the source texture2d */
		public Texture2D Source
		{
			get { return source; }
			set { source = value; }
		}
	}
}
