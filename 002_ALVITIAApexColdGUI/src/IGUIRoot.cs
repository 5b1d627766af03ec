/*
 * The top container: holds the scale mode, border drawing options, focus by id, an int-to-int
 * AttributeIds map and an editor draw pass.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIRoot : IGUIContainer
	{
		ColdGUIScaleMode GUIScaleMode{get;set;}
		
		bool DrawBorders{get;set;}
		
		Color BorderColor{get;set;}
		
		void SetFocus(string id);
		
		Dictionary<int, int> AttributeIds{get;}
		
		void EditorDraw();
	}
}
