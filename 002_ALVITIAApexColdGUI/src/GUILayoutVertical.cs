/*
 * Stacks children in a single column from top to bottom. Each child gets a y offset equal to the
 * summed heights of the children above it, plus one Gap after each of them.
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
    public class GUILayoutVertical : AGUILayoutAligned
    {
        #region IGUILayout implementation

        public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children)
        {
            IList<Vector2> list = new List<Vector2>(children.Count);
            float y = 0;
            foreach (IGUIComponent component in children)
            {
                list.Add(new Vector2(0, y));
                // Example: heights 20 and 35 with Gap 5 give offsets y=0 and y=25. The gap added
                // after the last child is never used.
                y += component.GetComponentSize().height + Gap;
            }
            return list;
        }

        public override GUILayoutType Type
        {
            get { return GUILayoutType.GUILayoutVertical; }
        }

        #endregion
    }
}
