using System;
using System.Linq;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file AGUIComponent.cs
	 * \brief GUI Component crap
	 */
	
	/*!	\brief An abstract GUI Component, provides most of the basic functionality that components use */
	public abstract class AGUIComponent : MonoBehaviour, IGUIComponent, System.IComparable {
		
		/// <summary>
		/// These two flags cache GetComponentSize and AbsolutePivotPoint. RecalculateComponentSize
		/// clears them, so any setter that changes geometry must call it or the old values keep
		/// being returned.
		/// </summary>
		private bool absolutePivotPointCalculated = false;
		private bool componentSizeCalculated = false;
		
		/// <summary>
		/// While false, the next UpdateValueChanges takes the current relative flag as its baseline
		/// without converting anything, so loading a component never rescales its stored values.
		/// </summary>
		private bool firstRelativeHeightSet = false;
		private bool firstRelativeWidthSet = false;
		private bool firstRelativeXSet = false;
		private bool firstRelativeYSet = false;
		
		[SerializeField]
		private float height;
		
		private Vector2 absolutePivotPoint = Vector2.zero;
		private Rect componentSize = new Rect();
		
		[HideInInspector]
		[SerializeField]
		private string customStyleName = "";
		
		[SerializeField]
		private bool enabled = true;
		
		/// <summary>
		/// Snapshot of the last geometry seen by UpdateValueChanges, used to catch edits made
		/// straight to the serialized fields, as the inspector does, that bypass the setters.
		/// </summary>
		private float oldHeight;
		
		private bool oldRelativeHeight;
		private bool oldRelativeWidth;
		private bool oldRelativeX;
		private bool oldRelativeY;
		
		private float oldTranslateX;
		private float oldTranslateY;
		private float oldWidth;
		
		[SerializeField]
		private string id = "";
		
		[SerializeField]
		private int order;
		
		private IGUIContainer parent;
		
		private Vector2 oldPivotPoint = Vector2.zero;
		private float oldScaleX = 1;
		private float oldScaleY = 1;
		
		[SerializeField]
		private Vector2 pivotPoint = Vector2.zero;
		
		[SerializeField]
		private bool relativeHeight = false;
		
		[SerializeField]
		private bool relativeWidth;
		
		[SerializeField]
		private bool relativeX;
		
		[SerializeField]
		private bool relativeY;
		
		[SerializeField]
		private float rotation = 0;
		[HideInInspector]
		[SerializeField]
		private GUISkin skin;
		
		[SerializeField]
		private float scaleX = 1;
		
		[SerializeField]
		private float scaleY = 1;
		
		[SerializeField]
		private float translateX;

		[SerializeField]
		private float translateY;

		[SerializeField]
		private bool visible = true;

		[SerializeField]
		private float width;

		/*!	\brief This is where the meat and potatoes of the GUIComponent are */
		public abstract void Draw(Vector2 cumulativeOffset);

		/*!	\brief Returns whether or not the component is Absolutely Enabled, i.e. if all parents
		 *		AND the component itself are enabled, return true 
		 */
		public bool AbsoluteEnabled()
		{
			return (Parent != null) ? Parent.AbsoluteEnabled() && Enabled : Enabled;
		}
		
		/*!	\brief Returns the Absolute Height of the component */
		public float AbsoluteHeight()
		{
			// Scale is applied before the relative factor. Height 0.5 with ScaleY 2 and a relative
			// parent height of 300 gives 300; when not relative it gives 1.
			float newHeight = Height * ScaleY;
			if (Parent != null) {
				newHeight = (RelativeHeight) ? newHeight *= Parent.GetComponentSize().height : newHeight;
			}
			else {
				newHeight = (RelativeHeight) ? newHeight *= Screen.height : newHeight;		
			}

			return newHeight;
		}

		/*!	\brief Returns the Absolute pivot point of the component */
		public Vector2 AbsolutePivotPoint()
		{
			// Computed once until the next RecalculateComponentSize. Pivot (0.5, 0.5) on a 200 x
			// 100 component gives (100, 50).
			if (!absolutePivotPointCalculated) {
				absolutePivotPointCalculated = true;
				absolutePivotPoint = new Vector2(PivotPoint.x * AbsoluteWidth(), PivotPoint.y * AbsoluteHeight());
			}
			return absolutePivotPoint;
		}
		
		/*!	\brief Returns whether or not the component is visible, i.e. if all parents AND
		 *		the component itself are visible, return true 
		 */
		public bool AbsoluteVisible()
		{
			// base.enabled is the MonoBehaviour flag, not the serialized field of the same name
			// that Enabled uses.
			return (Parent != null) ? Parent.AbsoluteVisible() && Visible && base.enabled : Visible && base.enabled;
		}
		
		/*!	\brief Returns the Absolute Width of the component */
		public float AbsoluteWidth()
		{
			float newWidth = Width * ScaleX;
			if (Parent != null) {
				newWidth = (RelativeWidth) ? newWidth *= Parent.GetComponentSize().width : newWidth;
			}
			else {
				newWidth = (RelativeWidth) ? newWidth *= Screen.width : newWidth;		
			}

			return newWidth;
		}
		
		/*!	\brief Returns the Absolute X location of the component */
		public float AbsoluteX()
		{
			float newX = TranslateX * ScaleX;
			if (Parent != null) {
				newX = (RelativeX) ? newX *= Parent.GetComponentSize().width : newX;
			}
			else {
				newX = (RelativeX) ? newX *= Screen.width : newX;		
			}

			// The pivot is subtracted, so TranslateX places the pivot rather than the left edge.
			// Translate 400 with a pivot x of 100 gives 300.
			return newX - AbsolutePivotPoint().x;
		}
		
		/*!	\brief Returns the Absolute Y location of the component */
		public float AbsoluteY()
		{
			float newY = TranslateY * ScaleY;
			if (Parent != null) {
				newY = (RelativeY) ? newY *= Parent.GetComponentSize().height : newY;
			}
			else {
				newY = (RelativeY) ? newY *= Screen.height : newY;		
			}

			return newY - AbsolutePivotPoint().y;
		}

		/*!	\brief Compares two components for "equality" */
		public int CompareTo(object o)
		{
			// Sorting is ascending by Order. The argument must be an IGUIComponent.
			return this.Order - (o as IGUIComponent).Order;
		}
		
		/*! \brief Disables the component, unregistering it from it's parent's child list */
		public virtual void ControlledDisable()
		{
			if (parent != null) {
				parent.RemoveChild(this);
				parent = null;
			}
		}
		
		/*!	\brief Enables the component, registering it with the transform's parent, if a parent
		 *		exists in the hierarchy.  Additionally updates lazy evaluation variables
		 */
		public virtual void ControlledEnable()
		{	
			// Only an AGUIContainer on the transform parent is looked up, and the component adds
			// itself to that container's child list.
			if (transform.parent != null) {
				parent = transform.parent.GetComponent<AGUIContainer>();
				if (parent != null) {
					parent.AddChild(this);
				}
			}
			
			// Runs after the parent is set, because converting a relative flag reads the parent
			// size.
			UpdateValueChanges();
		}

		/*!	\brief Returns the cumulative rotation */
		public float CumulativeRotation()
		{
			return (Parent != null) ? Rotation + Parent.Rotation : Rotation;
		}

		/*!	\brief Returns the component size, in absolute coordinates, as a Rect of
		 *		x, y, width and height
		 */
		public Rect GetComponentSize()
		{
			if (!componentSizeCalculated) {
				componentSizeCalculated = true;
				componentSize = new Rect(AbsoluteX(), AbsoluteY(), AbsoluteWidth(), AbsoluteHeight());
			}
			return componentSize;
		}
		
		private void OnDisable()
		{
			ControlledDisable();
		}
		
		private void OnEnable()
		{
			ControlledEnable();
		}
		
		/*!	\brief Recalculates the GUIComponent size, mostly in response to resolution changes */
		public virtual void RecalculateComponentSize()
		{
			componentSizeCalculated = false;
			absolutePivotPointCalculated = false;
		}
		
		/*! \brief This is a check to see if we need to update the actual values, by keeping the relative values the same.  
		 * 		In the case of relative value, they will be evaluated lazily, as they are guaranteed to remain the same 
		 */
		public virtual void UpdateValueChanges()
		{
			// When a relative flag flips, the stored value is rescaled so the absolute result
			// stays the same. TranslateX 150 in a parent 600 wide becomes 0.25, and back again. A
			// component with no parent converts against the screen size, as the Absolute methods do.
			if (!firstRelativeXSet) {
				firstRelativeXSet = true;
				oldRelativeX = relativeX;
			}
			if (oldRelativeX != relativeX) {
				oldRelativeX = relativeX;
				Rect parentSize = (Parent != null) ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
				if (oldRelativeX) {
					// Changing from unrelative to relative
					TranslateX /= parentSize.width;
				}
				else {
					// Changing from relative to not
					TranslateX *= parentSize.width;
				}
			}
			if (!firstRelativeYSet) {
				firstRelativeYSet = true;
				oldRelativeY = relativeY;
			}
			if (oldRelativeY != relativeY) {
				oldRelativeY = relativeY;
				
				Rect parentSize = (Parent != null) ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
				if (oldRelativeY) {
					// Changing from unrelative to relative
					TranslateY /= parentSize.height;
				}
				else {
					// Changing from relative to not
					TranslateY *= parentSize.height;
				}
			}
			if (!firstRelativeWidthSet) {
				firstRelativeWidthSet = true;
				oldRelativeWidth = relativeWidth;
			}
			if (oldRelativeWidth != relativeWidth) {
				oldRelativeWidth = relativeWidth;
				
				Rect parentSize = (Parent != null) ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
				if (oldRelativeWidth) {
					// Changing from unrelative to relative
					Width /= parentSize.width;
				}
				else {
					// Changing from relative to not
					Width *= parentSize.width;
				}
			}
			if (!firstRelativeHeightSet) {
				firstRelativeHeightSet = true;
				oldRelativeHeight = relativeHeight;
			}
			if (oldRelativeHeight != relativeHeight) {
				oldRelativeHeight = relativeHeight;
				
				Rect parentSize = (Parent != null) ? Parent.GetComponentSize() : new Rect(0, 0, Screen.width, Screen.height);
				if (oldRelativeHeight) {
					// Changing from unrelative to relative
					Height /= parentSize.height;
				}
				else {
					// Changing from relative to not
					Height *= parentSize.height;
				}
			}
			// Any change to the geometry since the last check drops the cached size and pivot.
			if (oldTranslateX != translateX
				|| oldTranslateY != translateY
				|| oldWidth != width
				|| oldHeight != height
				|| oldScaleX != scaleX
				|| oldScaleY != scaleY
				|| oldPivotPoint != pivotPoint) {
				oldTranslateX = translateX;
				oldTranslateY = translateY;
				oldWidth = width;
				oldHeight = height;
				oldScaleX = scaleX;
				oldScaleY = scaleY;
				oldPivotPoint = pivotPoint;
				RecalculateComponentSize();
			}
		}

		/*!	\brief Returns the name of the CustomStyle, see GUISkin in the Unity API on information about custom styles */
		public string CustomStyleName
		{
			get { return customStyleName; }
			set { customStyleName = value; }
		}
		
		/*! \brief Returns the skin that will be displayed in the editor based on certain skin conditions,
		 *		if the skin of the root is different than the skin of the component, then return it's skin,
		 *		otherwise return null
		 */
		public GUISkin EditorSkin
		{
			get {
				GUISkin currentSkin = Skin;
				// Null means the component draws with the same skin as the current GUI.skin.
				if (currentSkin == GUI.skin) {
					return null;
				}
				return currentSkin;
			}
		}

		/*!	\brief Returns whether or not the component is enabled, see ControlledEnable for information on variable
		 *		evaluation
		 */
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		/*!	\brief Returns the height of the component 
		 *		You SHOULD NOT use this, use AbsoluteHeight instead.  Use this only if you KNOW what you're doing,
		 *		otherwise your sizes could get messed up due to relative sizing.
		 */
		public virtual float Height
		{
			get { return height; }
			set {
				height = value;
				RecalculateComponentSize();
			}
		}
		
		/*!	\brief Gets/Sets the ID of the component, useful for when you're looking for specific components
		 */
		public string Id
		{
			get { return id; }
			set { id = value; }
		}
		
		/*!	\brief Gets/Sets the object's order in it's parents list, used to sort the children */
		public int Order {
			get { return order; }
			set { order = value; }
		}

		/*!	\brief Returns the component's parent */
		public IGUIContainer Parent
		{
			get { return parent; }
		}
		
		/*!	\brief Gets/Sets the pivot point in percentage space for the component */
		public Vector2 PivotPoint
		{
			get { return pivotPoint; }
			set {
				pivotPoint = value;
				RecalculateComponentSize();
			}
		}

		/*!	\brief Returns whether or not the height is relative to the parent's size or the screen size,
		 *		if there's no parent
		 */
		public bool RelativeHeight
		{
			get { return relativeHeight; }
			set { relativeHeight = value; }
		}

		/*!	\brief Returns whether or not the width is relative to the parent's size or the screen size,
		 *		if there's no parent
		 */
		public bool RelativeWidth
		{
			get { return relativeWidth; }
			set { relativeWidth = value; }
		}
		
		/*!	\brief Returns whether or not the X value is relative to the parent's size or the screen size,
		 *		if there's no parent
		 */
		public bool RelativeX
		{
			get { return relativeX; }
			set { relativeX = value; }
		}
		
		/*!	\brief Returns whether or not the Y value is relative to the parent's size or the screen size,
		 *		if there's no parent
		 */
		public bool RelativeY
		{
			get { return relativeY; }
			set { relativeY = value; }
		}

		/*!	\brief Returns the root that this component belongs to.  It may not be the same skin as the 
		 *		root of the hierarchy.
		 */
		public IGUIRoot Root
		{
			get {
				// if we're a child of root, then return us as root
				return (Parent != null) ? Parent.Root : this as IGUIRoot;
			}
		}
		
		/*!	\brief Gets/Sets the rotation around the pivot point of the component */
		public float Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}
		
		/*!	\brief Gets/Sets the scale of the component in the X-Dimension */
		public float ScaleX
		{
			get {
				// A stored scale of 0 is read as 1, so an unset scale never collapses the
				// component.
				return (scaleX == 0) ? 1 : scaleX;
			}
			set {
				scaleX = value;
				RecalculateComponentSize();
			}
		}
		
		
		/*!	\brief Gets/Sets the scale of the component in the Y-Dimension */
		public float ScaleY
		{
			get {
				return (scaleY == 0) ? 1 : scaleY;
			}
			set {
				scaleY = value;
				RecalculateComponentSize();
			}
		}

		/*!	\brief Returns the skin of the component, this is determined by first checking this
		 *		component's skin, then the parent's, until we have found the root, which will
		 *		either have a skin or get it from Unity by returning null (if it gets to this point),
		 *		if the entire skeleton has no skin defined, otherwise, when this gets to the root,
		 *		we return the current GUI.skin
		 */
		public GUISkin Skin
		{
			get {
				GUISkin newSkin;
				if (skin != null) {
					// First check to see if we have a skin defined on our property
					newSkin = skin;
				}
				else if (Parent != null) {
					// Second, if no skin exists, and we have a parent, return the parent's skin
					// This will work recursively up the parent chain until we get to root ( Parent == null ) 
					newSkin = Parent.Skin;
				}
				else
				{
					// At this point we don't have a skin defined, and we don't have a Parent, therefore
					// we must be at root.  If we're in the editor, then we need to get the current
					// GUI.skin, otherwise just return null, which tells GUI.Label and friends to 
					// grab the current GUI.skin
					try
					{
						// Get the current skin, no matter if we're in the editor or in-game,
						// doing this allows the developer to define skins for components all
						// over their hierarchy, and having their skins propagate down the 
						// the chain, regardless of whether it's the default Unity skin, or
						// a custom one.
						newSkin = GUI.skin;
					}
					catch 
					{
						// We're at root, we have no skin, and we're not in the editor, so just 
						// return null to let Unity do the work for us.  This typically would happen
						// after some code that's testing OnGUI for the first time, which is not
						// something we want to prematurely abort
						newSkin = null;
					}
				}
				return newSkin;
			}
			set { skin = value; }
		}
		
		/*!	\brief Returns the style object that will override the skins' default object. Can be used to 
		 *		give certain GUI components special coloring.
		 */
		public GUIStyle Style
		{
			get {
				GUIStyle customStyleRef = null;
				// Check for a custom style
				if (!string.IsNullOrEmpty(CustomStyleName)) {
					customStyleRef = Skin.FindStyle(CustomStyleName);
					// Check to see if we can't get the style from the name, and it starts with Element
					// this stinks, but we can work with it, if we need to
					if (customStyleRef == null && CustomStyleName.StartsWith("Element ")) {
						// A name of the form "Element N" falls back to indexing customStyles by N,
						// for example "Element 2" gives customStyles[2]. A non-numeric N makes
						// int.Parse throw.
						customStyleRef = Skin.customStyles[int.Parse(CustomStyleName.Split(' ')[1].Trim())];
					}
						
				}
				
				// If there's no custom style, see what the default style will be
				if (customStyleRef == null) {
					customStyleRef = DefaultStyle;
				}
				
				return customStyleRef;
			}
		}

		/*!	\brief Returns the X translation in absolute coordinates of the component */
		public float TranslateX
		{
			get { return translateX; }
			set {
				translateX = value;
				RecalculateComponentSize();
			}
		}

		/*!	\brief Returns the Y translation in absolute coordinates of the component */
		public float TranslateY
		{
			get { return translateY; }
			set {
				translateY = value;
				RecalculateComponentSize();
			}
		}
		
		/*!	\brief Returns whether or not the component is visible, see AbsoluteVisible for more
		 *		information
		 */
		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		/*! \brief Returns the width of the component 
		 *		You SHOULD NOT use this, use AbsoluteWidth instead.  Use this only if you KNOW what you're doing,
		 *		otherwise your sizes could get messed up due to relative sizing.
		 */
		public virtual float Width
		{
			get { return width; }
			set {
				width = value;
				RecalculateComponentSize();
			}
		}
		
		/*!	\brief Returns the default style object for the component */
		public abstract GUIStyle DefaultStyle
        {
            get;
        }
    }
}
