/*
 * A component holding ordered children arranged by an IGUILayout, with methods to add, remove and
 * create children and a scroll offset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIContainer : IGUIComponent
	{
		GUILayoutType LayoutType{get;set;}
		IGUILayout Layout{get;set;}
		
		List<IGUIComponent> Children{get;}
		
		void AddChild(IGUIComponent child);
		void RemoveChild(IGUIComponent child);
		IGUIComponent AddNewChildComponent(string componentType);
		Vector2 ScrollOffset();
	}
}
