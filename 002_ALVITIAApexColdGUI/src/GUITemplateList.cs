/*
 * Holds templates and, when given a parent Transform, builds each added template as a child
 * GameObject; removing a template destroys its built object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public class GUITemplateList : List<IGUITemplate>, IGUITemplateList
	{
		public Transform Parent{get{return parent;}}
		
		public GUITemplateList():base()
		{
		}
		
		public GUITemplateList(Transform parent):base()
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Hides List.Add, so a call through a List&lt;IGUITemplate&gt; reference skips the build
		/// step; without a parent the template is only stored.
		/// </summary>
		public new void Add(IGUITemplate template)
		{
			if(Parent != null)
			{
				SGUITemplateUtilities.BuildComponentFromTemplate(template, Parent);
			}
			base.Add(template);
		}
		
		public new bool Remove(IGUITemplate template)
		{
			if(template.ReferencedObject != null)
			{
				GameObject.Destroy(template.ReferencedObject.gameObject);
			}
			
			return base.Remove(template);
		}
		
		private Transform parent;
	}
}
