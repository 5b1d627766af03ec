/*
 * Top-level IMGUI container that draws its whole tree on each OnGUI pass and maps its design size
 * (Width × Height) onto the screen using one of four scale modes. OnGUI first resets its per-frame
 * state. ScaleGUI then may change GUI.matrix and sets the centring offsets and border sizes. The
 * children are drawn inside a group placed at that offset. After drawing, OnGUI reports the mouse
 * position if mouseOverEventSender was set, paints the border bars, restores the matrix and
 * applies any focus request queued by SetFocus. EditorDraw is a separate path that draws the
 * children in a scroll view without any scaling.
 */
#region Name Space

using System.Collections.Generic;
using UnityEngine;

#endregion

//-------------------------------------------[Class]-------------------------------------------//

namespace ALVITIA.Apex.ColdGUI
{
    [AddComponentMenu("")]
    public class GUIRoot : AGUIContainer, IGUIRoot
    {
        #region Variables
        /// <summary>
        /// Written into the alpha of GUI.color at the start of each visible OnGUI pass.
        /// </summary>
        public float alpha = 1f;
        private Dictionary<int, int> attributeIds = new Dictionary<int, int>();
        [SerializeField] private Color borderColor = Color.black;
        /// <summary>
        /// borderWidth, borderHeight, xOffset and yOffset are per-frame results of ScaleGUI. OnGUI
        /// zeroes them before calling it, because each mode writes only the values it needs.
        /// </summary>
        private float borderHeight;
        private Texture2D borderTexture;
        private float borderWidth;
        [SerializeField] private bool drawBorders;
        [SerializeField] private ColdGUIScaleMode guiScaleMode;
        /// <summary>
        /// Cleared at the start of each OnGUI pass. If it is non-null once drawing ends,
        /// MouseOverDelegate is raised with the mouse position.
        /// </summary>
        public IGUIComponent mouseOverEventSender;
        /// <summary>
        /// Scroll position of the EditorDraw scroll view, returned by ScrollOffset.
        /// </summary>
        protected Vector2 editorScrollPosition = Vector2.zero;
        /// <summary>
        /// Control name queued by SetFocus. It is applied after drawing and then cleared, so each
        /// request is used once.
        /// </summary>
        private string focusId = "";
        [SerializeField] private bool usingFullScreen;
        private float xOffset;
        private float yOffset;

        #endregion

        #region Events

        public event Delegates.Vector2Delegate MouseOverDelegate;

        #endregion

        #region IGUIComponent implementation

        /// <summary>
        /// Paints border bars in BorderColor by stretching a 1×1 texture over each bar. In
        /// ScaleToFit the bars sit just outside the drawing rect, on the left and right or on the
        /// top and bottom. In NoScale bars run along the screen edges. Other modes draw no bars.
        /// </summary>
        private void DrawColorBorders(Rect scaledDrawingRect)
        {
            if (DrawBorders)
            {
                if (borderTexture == null)
                {
                    // The texture is created once and reused. Its single pixel is rewritten every
                    // call, so a changed BorderColor shows on the next frame.
                    borderTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                }
                borderTexture.SetPixel(0, 0, BorderColor);
                borderTexture.Apply();
                if (GUIScaleMode == ColdGUIScaleMode.ScaleToFit)
                {
                    bool passed = false;
                    Rect firstBar = scaledDrawingRect;
                    Rect secondBar = scaledDrawingRect;
                    // Only one axis gets bars, and borderWidth is checked first. In this mode
                    // ScaleGUI sets at most one of the two values.
                    if (borderWidth != 0)
                    {
                        firstBar.x -= Mathf.Abs(borderWidth);
                        firstBar.width = Mathf.Abs(borderWidth);
                        // The first bar ends at the drawing rect's left edge and the second starts
                        // at its right edge, each |borderWidth| wide.
                        secondBar.x += secondBar.width;
                        secondBar.width = Mathf.Abs(borderWidth);
                        passed = true;
                    }
                    else if (borderHeight != 0)
                    {
                        firstBar.y -= Mathf.Abs(borderHeight);
                        firstBar.height = Mathf.Abs(borderHeight);
                        secondBar.y += secondBar.height;
                        secondBar.height = Mathf.Abs(borderHeight);
                        passed = true;
                    }
                    if (passed)
                    {
                        GUI.DrawTexture(firstBar, borderTexture);
                        GUI.DrawTexture(secondBar, borderTexture);
                    }
                }
                else if (GUIScaleMode == ColdGUIScaleMode.NoScale)
                {
                    bool passed = false;
                    Rect leftBar = new Rect();
                    Rect topBar = new Rect();
                    Rect rightBar = new Rect();
                    Rect bottomBar = new Rect();
                    // NoScale bars are sized in screen pixels and drawn only when the difference
                    // is positive, so a design larger than the screen gets no bars. Rects left
                    // unset stay zero-sized and draw nothing visible.
                    if (borderWidth > 0)
                    {
                        // Each side bar is half the spare width. A 1920 screen and a 1280 design
                        // give borderWidth 640, so 320-pixel bars at x=0 and x=1600.
                        leftBar.width = Mathf.Abs(borderWidth) * .5f;
                        leftBar.height = Screen.height;
                        rightBar.width = leftBar.width;
                        rightBar.x = Screen.width - rightBar.width;
                        rightBar.height = leftBar.height;
                        passed = true;
                    }
                    if (borderHeight > 0)
                    {
                        topBar.width = Screen.width;
                        topBar.height = Mathf.Abs(borderHeight) * .5f;
                        bottomBar.width = topBar.width;
                        bottomBar.height = topBar.height;
                        bottomBar.y = Screen.height - bottomBar.height;
                        passed = true;
                    }
                    if (passed)
                    {
                        GUI.DrawTexture(leftBar, borderTexture);
                        GUI.DrawTexture(topBar, borderTexture);
                        GUI.DrawTexture(rightBar, borderTexture);
                        GUI.DrawTexture(bottomBar, borderTexture);
                    }
                }
            }
        }

        /// <summary>
        /// Editor drawing path with no scaling, alpha or borders. The layout supplies the content
        /// rect, the children draw inside a scroll view, and the scroll position is kept for
        /// ScrollOffset.
        /// </summary>
        public void EditorDraw()
        {
            if (AbsoluteVisible())
            {
                // Any object waiting in toDestroy is destroyed immediately at the start of the
                // pass and the reference is cleared.
                if (toDestroy != null)
                {
                    DestroyImmediate(toDestroy);
                    toDestroy = null;
                }
                Rect contentSize = Layout.GetContentSize(this, Children);
                editorScrollPosition = GUI.BeginScrollView(GetComponentSize(), editorScrollPosition, contentSize);
                Layout.DrawChildren(this, Children, Vector2.zero);
                GUI.EndScrollView();
            }
        }

        private void OnGUI()
        {
            if (AbsoluteVisible())
            {
                Color tempColour = GUI.color;
                tempColour.a = alpha;

                GUI.color = tempColour;

                // State is cleared first because ScaleGUI writes only the fields its mode uses,
                // and stale values would otherwise carry over from the last frame.
                mouseOverEventSender = null;
                xOffset = 0;
                yOffset = 0;
                borderWidth = 0;
                borderHeight = 0;

                // The matrix is saved because ScaleGUI may replace it through ScaleAroundPivot. It
                // is put back only after the borders are drawn.
                Matrix4x4 restores = GUI.matrix;

                ScaleGUI();

                float width = Width;
                float height = Height;

                // In NoScale the group covers the whole screen and negative centring offsets are
                // clamped to zero, so a design larger than the screen is pinned to the top-left.
                if (GUIScaleMode == ColdGUIScaleMode.NoScale)
                {
                    xOffset = Mathf.Max(xOffset, 0);
                    yOffset = Mathf.Max(yOffset, 0);
                    width = Screen.width;
                    height = Screen.height;
                }

                // TranslateX and TranslateY add the root's own position to the centring offset.
                // Children drawn from Vector2.zero are then placed relative to this group.
                Rect scaledDrawingRect = new Rect(TranslateX + xOffset, TranslateY + yOffset, width, height);
                GUI.BeginGroup(scaledDrawingRect);
                Draw(Vector2.zero);
                GUI.EndGroup();

                if (mouseOverEventSender != null)
                {
                    Vector2 pos = Event.current.mousePosition;
                    // The centring offset is subtracted so the reported position is relative to
                    // the drawn design rather than the screen.
                    pos.x = pos.x - xOffset;
                    pos.y = pos.y - yOffset;
                    if (MouseOverDelegate != null)
                    {
                        MouseOverDelegate(this, pos);
                    }
                }
                // Called while the scaling matrix is still active, so ScaleToFit bars use the same
                // coordinates as scaledDrawingRect.
                DrawColorBorders(scaledDrawingRect);
                GUI.matrix = restores;
                // Focus is requested only after this pass's controls have been drawn. The request
                // is then dropped.
                if (!string.IsNullOrEmpty(focusId))
                {
                    GUI.FocusControl(focusId);
                    focusId = "";
                }
            }
        }

        /// <summary>
        /// Works out how the design size maps to the screen. NoScale leaves the matrix alone and
        /// only centres the design. StretchToFill scales each axis separately from the top-left
        /// corner. ScaleAndCrop scales by the larger ratio, so one axis overflows. ScaleToFit
        /// scales by the smaller ratio, so the whole design fits, and records the spare size on the
        /// other axis for the bars.
        /// </summary>
        private void ScaleGUI()
        {
            float widthRatio = Screen.width/Width;
            float heightRatio = Screen.height/Height;
            float maximum;
            float minimum;
            switch (GUIScaleMode)
            {
                case ColdGUIScaleMode.NoScale:
                    borderWidth = Screen.width - Width;
                    borderHeight = Screen.height - Height;
                    xOffset = (Screen.width - Width)*.5f;
                    yOffset = (Screen.height - Height)*.5f;
                    break;
                case ColdGUIScaleMode.StretchToFill:
                    GUIUtility.ScaleAroundPivot(new Vector2(widthRatio, heightRatio), Vector2.zero);
                    break;
                case ColdGUIScaleMode.ScaleAndCrop:
                    maximum = Mathf.Max(widthRatio, heightRatio);
                    // The design is first centred in unscaled screen space, so scaling around the
                    // screen centre keeps it centred. Example: an 800-wide design on a 1920 screen
                    // sits at x=560 and, scaled by 2.4, spans 0 to 1920.
                    xOffset = (Screen.width - Width)*.5f;
                    yOffset = (Screen.height - Height)*.5f;
                    GUIUtility.ScaleAroundPivot(Vector2.one*maximum, new Vector2(Screen.width*.5f, Screen.height*.5f));
                    break;
                case ColdGUIScaleMode.ScaleToFit:
                    // Example: a 1920×1080 screen and an 800×600 design give ratios 2.4 and 1.8.
                    // The minimum is 1.8, and because the width ratio is larger, only borderWidth
                    // is set.
                    minimum = Mathf.Min(widthRatio, heightRatio);
                    if (widthRatio > minimum)
                    {
                        borderWidth = (Screen.width - Width)*minimum;
                    }
                    else if (heightRatio > minimum)
                    {
                        borderHeight = (Screen.height - Height)*minimum;
                    }
                    xOffset = (Screen.width - Width)*.5f;
                    yOffset = (Screen.height - Height)*.5f;
                    GUIUtility.ScaleAroundPivot(Vector2.one*minimum, new Vector2(Screen.width*.5f, Screen.height*.5f));
                    break;
            }
        }

        public Vector2 ScrollOffset()
        {
            return editorScrollPosition;
        }

        /// <summary>
        /// Only stores the name. OnGUI applies it once, at the end of its next visible pass.
        /// </summary>
        public void SetFocus(string id)
        {
            focusId = id;
        }

        #endregion

        #region Getters / Setters

        public Dictionary<int, int> AttributeIds
        {
            get { return attributeIds; }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        public override GUIStyle DefaultStyle
        {
            // Returns null when Skin is null instead of reading a label style from it.
            get { return Skin == null ? null : Skin.label; }
        }

        public bool DrawBorders
        {
            get { return drawBorders; }
            set { drawBorders = value; }
        }

        public ColdGUIScaleMode GUIScaleMode
        {
            get { return guiScaleMode; }
            set { guiScaleMode = value; }
        }

        /// <summary>
        /// With UsingFullScreen, Width and Height report the current screen size, so the ratios in
        /// ScaleGUI become 1. The setters still write the stored size.
        /// </summary>
        public override float Height
        {
            get { return UsingFullScreen ? Screen.height : base.Height; }
            set { base.Height = value; }
        }

        public bool UsingFullScreen
        {
            get { return usingFullScreen; }
            set { usingFullScreen = value; }
        }

        public override float Width
        {
            get { return UsingFullScreen ? Screen.width : base.Width; }
            set { base.Width = value; }
        }

        #endregion
    }
}
