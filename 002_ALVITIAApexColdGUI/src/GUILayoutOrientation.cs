/*
 * Holds a serialized choice between laying items out in rows or in columns. GUILayoutTile uses the
 * nested enum to pick which axis wraps.
 */
#region Name Space

using UnityEngine;

#endregion

namespace ALVITIA.Apex.ColdGUI
{
    public class GUILayoutOrientation : AGUIType
    {
        #region LayoutOrientation enum

        public enum LayoutOrientation
        {
            Rows,
            Columns
        }

        #endregion

        #region Variables

        /// <summary>
        /// Hidden from the inspector but still serialized, so the value is stored with the object.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private LayoutOrientation value;

        #endregion

        #region Getters / Setters

        public LayoutOrientation Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion
    }
}
