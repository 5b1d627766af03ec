/*
 * Places children in a single row from left to right. Each child gets an x offset equal to the
 * summed widths of the children before it, plus one Gap after each of them.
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
    public class GUILayoutHorizontal : AGUILayoutAligned
    {
        #region IGUILayout implementation

        public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children)
        {
            IList<Vector2> list = new List<Vector2>(children.Count);
            float x = 0;
            foreach (IGUIComponent component in children)
            {
                list.Add(new Vector2(x, 0));
                // Example: widths 50 and 30 with Gap 10 give offsets x=0 and x=60. The gap added
                // after the last child is never used.
                x += component.GetComponentSize().width + Gap;
            }
            return list;
        }

        public override GUILayoutType Type
        {
            get { return GUILayoutType.GUILayoutHorizontal; }
        }

        #endregion
    }
}
