/*
 * Names four layout kinds, read through IGUIContainer.LayoutType and IGUILayout.Type.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public enum GUILayoutType
	{
		GUILayoutHorizontal,
		GUILayoutVertical,
		GUILayoutTile,
		GUILayoutBasic,
	}
}
