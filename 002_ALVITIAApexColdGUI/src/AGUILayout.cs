using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file AGUILayout.cs
	 *	\brief A basic GUI Layout, the base class for other layouts
	 */
	
	/*! \brief Basic GUI Layout, has some handy methods */
	public abstract class AGUILayout : MonoBehaviour, IGUILayout {
		/*! \brief Draw the damn children */
		public void DrawChildren(IGUIContainer container, List<IGUIComponent> children, Vector2 cumulativeOffset)
		{
			Rect containerSize = container.GetComponentSize();
			// The container rectangle is moved into the coordinates used for culling and hit
			// tests.
			containerSize.x = cumulativeOffset.x + container.ScrollOffset().x;
			containerSize.y = cumulativeOffset.y + container.ScrollOffset().y;
			
			Matrix4x4 oldMatrix = GUI.matrix;
			bool oldGUIEnabled = GUI.enabled;
			
			IList<Vector2> offsets = GetChildOffsets(container, children);
			
			for (int i=0; i<children.Count; i++) {
				bool hadScaleOrRotation = false;
				IGUIComponent child = children[i];
				if (child.AbsoluteVisible()) {
					Vector2 childOffset = offsets[i] + cumulativeOffset;
				
					Rect childSize = child.GetComponentSize();
					// The pivot is taken in drawing coordinates, so scaling and rotation turn
					// around the child's own pivot.
					Vector2 absPivotPoint = childOffset + new Vector2(childSize.x + child.AbsolutePivotPoint().x, childSize.y + child.AbsolutePivotPoint().y);
					childSize.x += childOffset.x;
					childSize.y += childOffset.y;
					// A child is skipped only when it does not overlap the container. Root
					// containers never cull.
					if ((container as IGUIRoot) == null && !Intersects(containerSize, childSize)) {
						continue;
					}
					
					// Determine if we have a scale
					if (child.ScaleX != 0 && child.ScaleX != 1 || child.ScaleY != 0 && child.ScaleY != 1) {
						// Update the Matrix the draw using the pivot point
						hadScaleOrRotation = true;
						GUIUtility.ScaleAroundPivot(new Vector2(child.ScaleX, child.ScaleY), absPivotPoint);
					}
					
					// Determine if we have a rotation
					if (child.Rotation != 0) {
						// Update the Matrix the draw using the pivot point
						hadScaleOrRotation = true;
						GUIUtility.RotateAroundPivot(child.Rotation, absPivotPoint);
					}
						
					// Reset the GUI to be enabled for this child
					GUI.enabled = child.AbsoluteEnabled();
					if (!string.IsNullOrEmpty(child.Id)) {
						GUI.SetNextControlName(child.Id);
					}
					child.Draw(childOffset);
					// Only the first child found under the mouse in a pass is recorded, and the
					// root must be a GUIRoot.
					if (container.Root != null && (container.Root as GUIRoot).mouseOverEventSender == null && childSize.Contains(Event.current.mousePosition) && (containerSize.Contains(Event.current.mousePosition) || container as IGUIRoot != null)) {
						(container.Root as GUIRoot).mouseOverEventSender = child;
					}
				}
				// Reset the GUI to what it was before we changed the enabled status for this child
				GUI.enabled = oldGUIEnabled;
				if (hadScaleOrRotation)	{
					GUI.matrix = oldMatrix;
				}
			}
		}

		/*!	\brief Gets a rectangle representing the width and height of all the children 
		 *		for the specified container
		 */
		public Rect GetContentSize(IGUIContainer container, List<IGUIComponent> children)
		{
			// The rectangle starts at (0,0), so the content bounds always include the container
			// origin.
			Rect contentSize = new Rect();
			IList<Vector2> offsets = GetChildOffsets(container, children);
			for (int i=0; i<children.Count; i++) {
				IGUIComponent child = children[i];
				Vector2 offset = offsets[i];
				
				Rect childSize = child.GetComponentSize();
				childSize.x += offset.x;
				childSize.y += offset.y;
				
				if (childSize.xMax > contentSize.xMax) {
					contentSize.xMax = childSize.xMax;
				}
				if (childSize.yMax > contentSize.yMax) {
					contentSize.yMax = childSize.yMax;
				}
				if (childSize.xMin < contentSize.xMin) {
					contentSize.xMin = childSize.xMin;
				}
				if (childSize.yMin < contentSize.yMin) {
					contentSize.yMin = childSize.yMin;
				}
			}
			// The content rectangle is shifted by the container position to match the rectangle
			// passed to BeginScrollView.
			Rect containerSize = container.GetComponentSize();
			contentSize.x += containerSize.x;
			contentSize.y += containerSize.y;
			
			return contentSize;
		}
		
		private bool Intersects(Rect containerSize, Rect childSize)
		{
			return childSize.xMax >= containerSize.xMin && childSize.xMin < containerSize.xMax && childSize.yMax >= containerSize.yMin && childSize.yMin < containerSize.yMax;
		}

		/*! \brief Returns the type of layout */
		public abstract GUILayoutType Type
        {
            get;
		}
		
		/*! \brief The offsets in pixels for the specified children */
		public abstract IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children);
		
	}
}
