/*
 * Gives a selection grid a lazily created template list bound to its transform; assigning a list
 * merges it into that one, building or destroying child objects.
 */
using UnityEngine;

using ALVITIA.Apex.ColdGUI;

[AddComponentMenu("")]
public class GUIDataSelectionGrid : GUISelectionGrid, IGUIDataContainer
{
	private IGUITemplateList templateList;
	
	public IGUITemplateList TemplateList{
		get{
			if(templateList == null)
			{
				templateList = new GUITemplateList(transform);
			}
			return templateList;
		} 
		set{
			if(templateList == null)
			{
				templateList = new GUITemplateList(transform);
			}
			SGUITemplateUtilities.Compare(ref templateList, value);
		}
	}
}
