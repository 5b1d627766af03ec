/*
 * A component whose children are driven by a template list.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIDataContainer : IGUIComponent
	{
		IGUITemplateList TemplateList{get;set;}
	}
}
