/*
 * Stores a serialized string and draws it as one Unity IMGUI label. Draw moves the component's own
 * rectangle by the offset its parent passes down. The skin's label style is supplied as
 * DefaultStyle.
 */
#region Name Space

using UnityEngine;

#endregion

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    public class GUILabel : AGUIComponent
    {
        #region Variables

        [SerializeField] private string text = "label text";

        #endregion

        #region AGUIComponent implementation

        /// <summary>
        /// Draw this instance.
        /// </summary>
        public override void Draw(Vector2 cumulativeOffset)
        {
            // The parent's accumulated offset is added to this component's own rect, so a rect at
            // (10, 5) under an offset of (100, 20) draws at (110, 25).
            Rect compSize = GetComponentSize();
            compSize.x += cumulativeOffset.x;
            compSize.y += cumulativeOffset.y;

            GUI.Label(compSize, Text, Style);
        }

        #endregion

        #region Getters / Setters

        public override GUIStyle DefaultStyle
        {
            get { return Skin.label; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        #endregion
    }
}
