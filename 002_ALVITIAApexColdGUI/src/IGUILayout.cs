/*
 * Arranges a container's children: per-child offsets, the overall content rect, and drawing each
 * child from a cumulative offset. Type reports the matching GUILayoutType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUILayout
	{
		GUILayoutType Type{get;}
		
		IList<Vector2> GetChildOffsets(IGUIContainer container, List<IGUIComponent> children);
		Rect GetContentSize(IGUIContainer container, List<IGUIComponent> children);
		void DrawChildren(IGUIContainer container, List<IGUIComponent> children, Vector2 cumulativeOffset);
	}
}
