/*
 * The same template-list contract, implemented by GUIDataGroup.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIDataGroup : IGUIComponent
	{
		IGUITemplateList TemplateList{get;set;}
	}
}
