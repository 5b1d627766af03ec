/*
 * Flows children into wrapping rows or columns that fit inside the container's size, the way text
 * wraps. In Rows mode children run left to right and a new row starts when the next child would
 * cross the container's width. Columns mode does the same from top to bottom against the
 * container's height. Offsets come back one per child, in child order. Orientation has only a
 * getter, so it is set only through serialization.
 */
#region Name Space

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    [Serializable]
    public class GUILayoutTile : AGUILayout
    {
        #region Variables

        [SerializeField] private float horizontalGap;
        [SerializeField] private GUILayoutOrientation.LayoutOrientation orientation;
        [SerializeField] private float verticalGap;

        #endregion

        #region IGUILayout implementation

        public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children)
        {
            IList<Vector2> list = new List<Vector2>(children.Count);
            float x = 0;
            float y = 0;
            float tileWidth = 0;
            float tileHeight = 0;
            // If Orientation holds neither enum value, no case matches and an empty list is
            // returned.
            switch (Orientation)
            {
                case GUILayoutOrientation.LayoutOrientation.Rows:

                    float containerWidth = container.GetComponentSize().width;

                    foreach (IGUIComponent component in children)
                    {
                        // A child wraps only when something is already on the row (x > 0), so a
                        // child wider than the container stays at x=0 rather than being pushed
                        // below an empty row. Example: container width 100, three widths of 40 and
                        // HorizontalGap 10 give x=0, then x=50; the third would reach 140, so it
                        // wraps to x=0.
                        if (x > 0 && x + component.GetComponentSize().width > containerWidth)
                        {
                            x = 0;
                            // The next row starts below the tallest child of the row just
                            // finished, plus VerticalGap.
                            y += tileHeight + VerticalGap;
                            tileHeight = 0;
                        }
                        list.Add(new Vector2(x, y));
                        x += component.GetComponentSize().width + HorizontalGap;
                        // tileHeight tracks the tallest child since the last wrap, so rows of
                        // mixed heights never overlap.
                        if (component.GetComponentSize().height > tileHeight)
                        {
                            tileHeight = component.GetComponentSize().height;
                        }
                    }
                    break;
                case GUILayoutOrientation.LayoutOrientation.Columns:

                    float containerHeight = container.GetComponentSize().height;

                    foreach (IGUIComponent component in children)
                    {
                        // Mirrors the Rows case with the axes swapped. A column wraps when the
                        // next child would pass the container's height, and the new column starts
                        // to the right of the widest child so far, plus HorizontalGap.
                        if (y > 0 && y + component.GetComponentSize().height > containerHeight)
                        {
                            y = 0;
                            x += tileWidth + HorizontalGap;
                            tileWidth = 0;
                        }
                        list.Add(new Vector2(x, y));
                        y += component.GetComponentSize().height + VerticalGap;
                        if (component.GetComponentSize().width > tileWidth)
                        {
                            tileWidth = component.GetComponentSize().width;
                        }
                    }
                    break;
            }
            return list;
        }

        #endregion

        #region Getters / Setters

        public float HorizontalGap
        {
            get { return horizontalGap; }
            set { horizontalGap = value; }
        }

        public GUILayoutOrientation.LayoutOrientation Orientation
        {
            get { return orientation; }
        }

        public override GUILayoutType Type
        {
            get { return GUILayoutType.GUILayoutTile; }
        }

        public float VerticalGap
        {
            get { return verticalGap; }
            set { verticalGap = value; }
        }

        #endregion
    }
}
