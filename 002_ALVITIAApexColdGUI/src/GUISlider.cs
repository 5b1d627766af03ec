/*
 * A horizontal slider drawn with Unity's GUI.HorizontalSlider on every pass, with the result kept
 * in a serialized value. When the user moves the thumb, Draw stores the new value and raises
 * SliderDelegate with it. The thumb style is looked up by name in the skin, and the skin's default
 * slider thumb is the fallback.
 */
#region Name Space

using UnityEngine;

#endregion

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    public class GUISlider : AGUIComponent
    {
        #region Variables

        [SerializeField] private float maxValue;
        [SerializeField] private float minValue;
        [SerializeField] [HideInInspector] private string customThumbStyleName = "";
        [SerializeField] private float value;

        #endregion

        #region Events

        public event Delegates.FloatDelegate SliderDelegate;

        #endregion

        #region AGUIComponent implementation

        public override void Draw(Vector2 cumulativeOffset)
        {
            Rect compSize = GetComponentSize();
            compSize.x += cumulativeOffset.x;
            compSize.y += cumulativeOffset.y;

            // This local shadows the field. The check below compares it with this.value to detect
            // a change made during this draw.
            float value = GUI.HorizontalSlider(compSize, Value, MinValue, MaxValue, Style, ThumbStyle);

            // Only a changed value is stored and reported, so SliderDelegate fires when the thumb
            // moves, not on every repaint.
            if (value != this.value)
            {
                Value = value;
                if (SliderDelegate != null)
                {
                    SliderDelegate(this, Value);
                }
            }
        }

        #endregion

        #region Getters / Setters

        public string CustomThumbStyleName
        {
            get { return customThumbStyleName; }
            set { customThumbStyleName = value; }
        }

        public override GUIStyle DefaultStyle
        {
            get { return Skin.horizontalSlider; }
        }

        public float MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public float MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public GUIStyle ThumbStyle
        {
            get
            {
                GUIStyle thumbStyle = null;
                // Lookup order: first a style found in the skin under this name, then a name of
                // the form "Element N" used as index N into Skin.customStyles, then the skin's
                // horizontalSliderThumb. Example: "Element 2", if not found by name, gives
                // customStyles[2].
                if (!string.IsNullOrEmpty(CustomThumbStyleName))
                {
                    thumbStyle = Skin.FindStyle(CustomThumbStyleName);
                }

                // StartsWith is called directly on the name, so it must not be null; the field
                // starts as an empty string.
                if (thumbStyle == null && CustomThumbStyleName.StartsWith("Element "))
                {
                    // The text after the first space is parsed as an integer. A non-numeric suffix
                    // makes int.Parse throw, and an index outside customStyles makes the lookup
                    // throw.
                    thumbStyle = Skin.customStyles[int.Parse(CustomThumbStyleName.Split(new[] {' '})[1].Trim())];
                }

                if (thumbStyle == null)
                {
                    thumbStyle = Skin.horizontalSliderThumb;
                }
                return thumbStyle;
            }
        }

        public float Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion
    }
}
