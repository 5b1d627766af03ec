/*
 * Converts between live components and templates in both directions, and merges one template list
 * into another. BuildTemplateFromComponent records the short type name and recurses through
 * container children; BuildComponentFromTemplate adds a component by that name on a new GameObject
 * and recurses through child templates beneath it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public static class SGUITemplateUtilities
	{
		public static void BuildComponentFromTemplate(IGUITemplate template, Transform parent)
		{
			// The type name also names the GameObject; names from BuildTemplateFromComponent are
			// GetType().Name, without namespace.
			GameObject gameObject = new GameObject(template.ComponentType);
			gameObject.transform.parent = parent;
			
			IGUIComponent component = gameObject.AddComponent(template.ComponentType) as IGUIComponent;
			
			template.ApplyProperties(component);
			template.ApplyEvents(component);
			
			// Set before recursing, because each child is parented under this new transform.
			template.ReferencedObject = gameObject.transform;
			
			foreach(IGUITemplate child in template.ChildTemplates)
			{
				BuildComponentFromTemplate(child, template.ReferencedObject);	
			}
		}
		
		public static IGUITemplate BuildTemplateFromComponent(IGUIComponent component)
		{
			IGUITemplate template = new GUITemplate();
			
			template.ComponentType = component.GetType().Name;
			
			template.GetProperties(component);
			template.GetEvents(component);
			
			if(component is IGUIContainer)
			{
				foreach(IGUIComponent child in (component as IGUIContainer).Children)
				{
					template.ChildTemplates.Add(BuildTemplateFromComponent(child));
				}
			}
			
			return template;
		}
		
		/// <summary>
		/// Collects both differences before changing anything, so neither list is modified while
		/// enumerated; Contains uses Equals, which GUITemplate leaves as reference identity.
		/// Example: old [A,B] and new [B,C] removes A, destroying its object, then adds C; B stays
		/// built.
		/// </summary>
		public static void Compare(ref IGUITemplateList oldList, IGUITemplateList newList)
		{
			List<IGUITemplate> removables = new List<IGUITemplate>();
			List<IGUITemplate> additions = new List<IGUITemplate>();

			foreach(IGUITemplate template in oldList)
			{
				if(!newList.Contains(template))
					removables.Add(template);
			}
			
			foreach(IGUITemplate template in newList)
			{
				if(!oldList.Contains(template))
					additions.Add(template);
			}
			
			foreach(IGUITemplate template in removables)
			{
				oldList.Remove(template);
			}
			
			foreach(IGUITemplate template in additions)
			{
				oldList.Add(template);
			}
		}
		
		private static IGUITemplate ConstructTemplate(Type type)
		{
			IGUITemplate template = new GUITemplate();
			// Type.ToString() includes the namespace, unlike the Name stored by
			// BuildTemplateFromComponent.
			template.ComponentType = type.ToString();
			return template;
		}
	}
}
