/*
 * A container placed in a grid that tracks whether it is selected.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIGridItem : IGUIContainer
	{
		bool Selected{get;set;}
	}
}
