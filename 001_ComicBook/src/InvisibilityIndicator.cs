/*
 * Drives a bottom-right HUD bar that is visible only while the player is invisible. Each frame it
 * finds the Belt object and shrinks the bar to the part of the belt's duration that remains.
 */
using UnityEngine;
using ALVITIA.Apex.ColdGUI;

public class InvisibilityIndicator : MonoBehaviour{
    public GUIGroup invGrp;
    private GUIRoot myRoot;
    public GUIImage bar;
    private float originalW = 114;

    private Belt belt;

	void Start () {
        this.myRoot = this.gameObject.GetComponent<GUIRoot>();
        Resolutions.instance.ResolutionUpdate += this.updatePosition;
	}

    public void updatePosition(uint screenWidth, uint screenHeigth) {
        this.myRoot.Width = screenWidth;
        this.myRoot.Height = screenHeigth;
        // Anchors the group to the bottom-right corner.
        this.invGrp.TranslateX = screenWidth - this.invGrp.AbsoluteWidth();
        this.invGrp.TranslateY = screenHeigth - this.invGrp.AbsoluteHeight();
    }

	void Update () {
        if (PlayerMethods.Instance.IsInvisible) {
            try {
                // If the Belt object is missing, the lookup throws and the frame is skipped, so
                // the root's visibility stays as it was.
                this.belt = GameObject.Find("Belt").GetComponent<Belt>();
            } catch {
                return;
            }
            this.myRoot.Visible = true;
            try {
                // Gives the remaining time as a percentage: with duration 10, lastTime 0 and time
                // 4, |4 - 10| * 100 / 10 = 60, so the width is 60 * 114 / 100 = 68.4.
                float proc = Mathf.Abs(Time.time - (belt.duration + belt.lastTime)) * 100 / belt.duration;
                this.bar.Width = proc*originalW / 100;
            } catch {
                this.bar.Width = originalW;
            }
        } else {
            myRoot.Visible = false;
        }
	}
}
