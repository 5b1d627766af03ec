/*
 * Lists four ways to scale the GUI; IGUIRoot exposes the chosen one as GUIScaleMode.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public enum ColdGUIScaleMode
	{
		NoScale,
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit,
	}
}
