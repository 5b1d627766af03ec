/*
 * A container whose children are grid items, with one selected at a time. AddGridItem creates a
 * child GameObject carrying a GUIGridItem, gives it the default style and size, and selects it if
 * it is the first item. SelectGridItem clears the flag on every child, marks the chosen item and
 * raises SelectedDelegate with it.
 */
#region Name Space

using UnityEngine;

#endregion

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    public class GUISelectionGrid : AGUIContainer
    {
        #region Variables

        [SerializeField] private float gridItemDefaultHeight = 0.1f;
        [SerializeField] private string gridItemDefaultStyle = "GridItem";
        [SerializeField] private float gridItemDefaultWidth = 0.1f;

        #endregion

        #region Delegates / Events

        public event Delegates.VoidDelegate SelectedDelegate;

        #endregion

        #region Methods

        /// <summary>
        /// Adds the grid item.
        /// </summary>
        /// <returns>The grid item.</returns>
        public IGUIGridItem AddGridItem()
        {
            // The child count taken before adding becomes the new item's index, used in its name
            // and as its Order, so successive items get 0, 1, 2 and so on.
            int index = Children.Count;

            GameObject gameObject = new GameObject("GUIGridItem " + index);
            gameObject.transform.parent = transform;

            bool first = false;
            if (index == 0)
            {
                first = true;
            }

            IGUIGridItem result = gameObject.AddComponent<GUIGridItem>();
            // Relative width and height are switched on before the default width and height are
            // assigned.
            result.RelativeWidth = true;
            result.RelativeHeight = true;
            result.CustomStyleName = GridItemDefaultStyle;
            result.Order = index;
            result.Width = GridItemDefaultWidth;
            result.Height = GridItemDefaultHeight;

            // Only the first item is selected automatically, which also raises SelectedDelegate.
            // Later additions leave the current selection unchanged.
            if (first)
            {
                SelectGridItem(result);
            }
            return result;
        }

        public void SelectGridItem(IGUIGridItem gridItem)
        {
            // The foreach casts each child to GUIGridItem, so any child of another type makes the
            // loop throw.
            foreach (GUIGridItem currentGridItem in Children)
            {
                currentGridItem.Selected = false;
            }
            // All flags are cleared first, so at most one child is left selected.
            gridItem.Selected = true;

            if (SelectedDelegate != null)
            {
                SelectedDelegate(gridItem);
            }
        }

        #endregion

        #region Getters / Setters

        public override GUIStyle DefaultStyle
        {
            get { return Skin.label; }
        }

        public float GridItemDefaultHeight
        {
            get { return gridItemDefaultHeight; }
            set { gridItemDefaultHeight = value; }
        }

        public string GridItemDefaultStyle
        {
            get { return gridItemDefaultStyle; }
            set { gridItemDefaultStyle = value; }
        }

        public float GridItemDefaultWidth
        {
            get { return gridItemDefaultWidth; }
            set { gridItemDefaultWidth = value; }
        }

        #endregion
    }
}
