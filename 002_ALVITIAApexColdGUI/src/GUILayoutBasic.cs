/*
 * A layout that leaves every child where its own rectangle puts it. It returns one zero offset per
 * child, in the same order as the children list.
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
    public class GUILayoutBasic : AGUILayout
    {
        #region IGUILayout implementation

        public override IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children)
        {
            IList<Vector2> list = new List<Vector2>(children.Count);
            foreach (IGUIComponent component in children)
            {
                // Each entry pairs with the child at the same index, so the list length must still
                // equal children.Count even though every value is zero.
                list.Add(Vector2.zero);
            }
            return list;
        }

        public override GUILayoutType Type
        {
            get { return GUILayoutType.GUILayoutBasic; }
        }

        #endregion
    }
}
