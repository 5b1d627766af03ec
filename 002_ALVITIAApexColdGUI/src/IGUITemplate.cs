/*
 * Describes a component to build by type name, with child templates and name-keyed properties and
 * events, plus methods to capture these from a component or apply them to one; the object built
 * from it is kept in ReferencedObject.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUITemplate
	{
		string ComponentType{get;set;}
		
		Transform ReferencedObject{get;set;}
		
		List<IGUITemplate> ChildTemplates{get;}
		
		Dictionary<string, object> PropertyDictionary{get;}
		
		void AddProperty(string name, object value);
		
		void RemoveProperty(string name);
		
		void AddEvent(string name, System.Delegate value);
		
		void RemoveEvent(string name);
		
		void ApplyProperties(IGUIComponent component);
		
		void GetProperties(IGUIComponent component);
		
		void ApplyEvents(IGUIComponent component);
		
		void GetEvents(IGUIComponent component);

	}
}
