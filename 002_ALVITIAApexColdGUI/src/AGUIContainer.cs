using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file AGUIContainer.cs
	 *	\brief GUI containers
	 */
	
	/*!	\brief An abstract GUI container */
	public abstract class AGUIContainer : AGUIComponent, IGUIContainer {
		private IGUILayout layout;
		
		protected UnityEngine.Object toDestroy;
		
		// If you want deep edit changes to appear in the editor, you'll have to make
		//		the children public,  I made it private so peeking wouldn't (accidentally)
		//		happen.  Deal with it.
		private List<IGUIComponent> children = new List<IGUIComponent>();
		/// <summary>
		/// Starts true so the first Draw sorts the children by Order.
		/// </summary>
		private bool childrenModified = true;
		
		public bool forceNoScroll = false;
		
		/// <summary>
		/// When set, this replaces GUI.skin globally during Draw and is put back afterwards.
		/// </summary>
		public GUISkin ScrollBarSkin = null;
		
		protected Vector2 scrollPosition = Vector2.zero;

		/*!	\brief Adds a child and marks the children modified */
		public void AddChild(IGUIComponent child)
		{
			if (!Children.Contains(child)) {
				Children.Add(child);
				childrenModified = true;
			}
		}
		
		/*!	\brief Adds a new child component to this component, used by GUIEditor */
		public IGUIComponent AddNewChildComponent(string componentType)
		{
			// The new child gets the next Order, so it is drawn last, and it takes this
			// container's relative flags and 30% of its stored size.
			int orderCount = Children.Count;
			GameObject childObject = new GameObject();
			childObject.transform.parent = this.transform;
			IGUIComponent child = childObject.AddComponent(componentType) as IGUIComponent;
			child.Order = orderCount;
			child.RelativeX = RelativeX;
			child.RelativeY = RelativeY;
			child.RelativeWidth = RelativeWidth;
			child.RelativeHeight = RelativeHeight;
			child.Width = Width * 0.3f;
			child.Height = Height * 0.3f;
			childObject.name = componentType + " " + orderCount;
			
			return child;
		}
		
		/*!	\brief Controls the disablement of this Container */
		public override void ControlledDisable()
		{
			// A copy is iterated because each child's ControlledDisable calls RemoveChild on this
			// list.
			List<IGUIComponent> copy = new List<IGUIComponent>(Children);
			foreach (IGUIComponent child in copy) {
				child.ControlledDisable();
			};
			
			base.ControlledDisable();
		}
		
		/*!	\brief Controls the enablement of this Container, must "wire up" all children */
		public override void ControlledEnable()
		{
			// Children are wired before the container registers itself with its own parent.
			foreach (Transform child in transform) {
				IGUIComponent childComponent = child.GetComponent<AGUIComponent>();
				if (childComponent != null){
					childComponent.ControlledEnable();
				}
			}
			
			base.ControlledEnable();
		}

		/*!	\brief Defines the draw method */
		public override void Draw(Vector2 cumulativeOffset)
		{
			// A layout replaced through LayoutType is destroyed here, at the next Draw, rather
			// than inside the setter.
			if (toDestroy != null) {
				GameObject.DestroyImmediate(toDestroy);
				toDestroy = null;
			}
			
			if (childrenModified) {
				childrenModified = false;
				Children.Sort();
			}
			
			Rect contentSize = Layout.GetContentSize(this, Children);
			// A root always scrolls, and other containers scroll only when their content exceeds
			// their size.
			bool hasScrollBar =  (this as IGUIRoot) != null || contentSize.width > GetComponentSize().width || contentSize.height > GetComponentSize().height;
			if (forceNoScroll) {
				hasScrollBar = false;
			}
			GUISkin oldSkin = GUI.skin;
			if (hasScrollBar) {
				if (ScrollBarSkin != null) {
					GUI.skin = ScrollBarSkin;
				}
				scrollPosition = GUI.BeginScrollView(GetComponentSize(), scrollPosition, contentSize);
				cumulativeOffset.x += contentSize.x;
				cumulativeOffset.y += contentSize.y;
			}
			else {
				cumulativeOffset.x += GetComponentSize().x;
				cumulativeOffset.y += GetComponentSize().y;
			}
			Layout.DrawChildren(this, Children, cumulativeOffset);
			
			if (hasScrollBar)
			{
				GUI.EndScrollView();
				GUI.skin = oldSkin;
			}
			
		}

		/*! \brief Recalculates the GUIContainer size, mostly in response to resolution changes */
		public override void RecalculateComponentSize()
		{
			// Children are invalidated too, because relative children derive their size from this
			// one.
			base.RecalculateComponentSize();

			foreach (IGUIComponent child in Children) {
				child.RecalculateComponentSize();
			}
		}
		
		/*!	\brief Removes a child and marks the children modified */
		public void RemoveChild(IGUIComponent child)
		{
			if (Children.Contains(child)) {
				Children.Remove(child);
				childrenModified = true;
			}
		}
		
		/*!	\brief returns the scroll offset */
		public Vector2 ScrollOffset()
		{
			return scrollPosition;
		}


		/*! \brief the children that are residing in this container.  They will be drawn in Z-order */
		public virtual List<IGUIComponent> Children {
			get { return children; }
		}

		/*!	\brief Valid types include GUILayoutHorizontal, GUILayoutVertical, GUILayoutTile */
		public IGUILayout Layout
		{
			get {
				if (layout == null) {
					// Falls back to adding a GUILayoutBasic, so Layout is never null once read.
					layout = gameObject.GetComponent(typeof(AGUILayout)) as IGUILayout;
					if (layout == null) {
						layout = gameObject.AddComponent<GUILayoutBasic>();
					}
				}
				return layout;
			}
			set { layout = (AGUILayout)value; }
		}

		/*!	\brief Valid types include GUILayoutHorizontal, GUILayoutVertical, GUILayoutTile */
		public GUILayoutType LayoutType
		{
			get { return Layout.Type; }
			set {
				if (!value.Equals(Layout.Type)) {
					// The old layout component is only queued here and is removed in Draw; a layout
					// added by an earlier change that no Draw has used yet is removed at once.
					if (toDestroy != null) {
						GameObject.DestroyImmediate((AGUILayout)layout);
					}
					toDestroy = gameObject.GetComponent(typeof(AGUILayout));
					switch (value) {
						case GUILayoutType.GUILayoutHorizontal:
							layout = gameObject.AddComponent<GUILayoutHorizontal>();
							break;
						case GUILayoutType.GUILayoutVertical:
							layout = gameObject.AddComponent<GUILayoutVertical>();
							break;
						case GUILayoutType.GUILayoutTile:
							layout = gameObject.AddComponent<GUILayoutTile>();
							break;
						default:
							layout = gameObject.AddComponent<GUILayoutBasic>();
							break;
					}
				}
			}
		}
	}
}
