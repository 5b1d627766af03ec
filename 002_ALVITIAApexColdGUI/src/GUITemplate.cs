/*
 * Captures a GUI component as a type name plus name-keyed property values and event delegates, and
 * replays them onto another component by reflection. GetProperties and GetEvents read public
 * members into the dictionaries; ApplyProperties and ApplyEvents write them back by name and log,
 * rather than throw, when an entry fails. Child templates and the referenced Transform are held
 * here and filled by SGUITemplateUtilities.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ALVITIA.Apex.ColdGUI
{
	public class GUITemplate : IGUITemplate
	{
		public string ComponentType{get{return componentType;} set{componentType = value;}}
		
		public Transform ReferencedObject{get{return referencedObject;} set{referencedObject = value;}}
		
		public List<IGUITemplate> ChildTemplates{get{return childTemplates;}}
		
		public Dictionary<string, System.Delegate> EventDictionary {get{return eventDictionary;}}
		
		public Dictionary<string, object> PropertyDictionary	{get{return propertyDictionary;}}
		
		public GUITemplate()
		{
		}
		
		/// <summary>
		/// Dictionary.Add throws if the name is already present; remove the entry first to replace
		/// it.
		/// </summary>
		public void AddEvent(string name, System.Delegate value)
		{
			eventDictionary.Add(name, value);
		}
		
		/// <summary>
		/// Throws on a duplicate name, so calling GetProperties twice on one template also throws.
		/// </summary>
		public void AddProperty(string name, object value)
		{
			propertyDictionary.Add(name, value);
		}
		
		public void ApplyEvents(IGUIComponent component)
		{
			foreach(KeyValuePair<string, System.Delegate> pair in eventDictionary)
			{
				try
				{
					// GetEvent returns null for an unknown name, so the resulting exception lands
					// in the catch and is only logged.
					component.GetType().GetEvent(pair.Key).AddEventHandler(component, pair.Value);
				}
				catch
				{
					Debug.LogError("Failed AddEventHandler() for " + component.GetType() + " : " + pair.Key + " : " + pair.Value);
				}
			}
		}
		
		public void ApplyProperties(IGUIComponent component)
		{
			foreach(KeyValuePair<string, object> pair in propertyDictionary)
			{
				// Each entry gets three attempts: the stored value as is, then its string form,
				// then the value unboxed as a Vector4 and rebuilt as a Color, e.g. (1,0,0,1)
				// becomes opaque red.
				try
				{
					component.GetType().GetProperty(pair.Key).SetValue(component, pair.Value, null);
				}
				catch
				{
					try
					{
						component.GetType().GetProperty(pair.Key).SetValue(component, pair.Value.ToString(), null);
					}
					catch
					{
						try
						{
							Vector4 v = (Vector4)pair.Value;
							component.GetType().GetProperty(pair.Key).SetValue(component, new Color(v.x, v.y, v.z, v.w), null);
						}
						catch
						{
							Debug.LogError("Failed SetValue() for " + component.GetType() + " : " + pair.Key + " : " + pair.Value + " : " + (pair.Value != null ? pair.Value.GetType() : null));
						}
					}
				}
			}
		}
		
		public void GetEvents(IGUIComponent component)
		{
			EventInfo[] events = component.GetType().GetEvents();

			for(int i = 0; i < events.Length; ++i)
			{
				EventInfo info = events[i];

				// Skips events inherited from Unity's base classes, so only the component's own
				// events are considered.
				if( info.DeclaringType.Equals(typeof(MonoBehaviour)) || 
				    info.DeclaringType.Equals(typeof(UnityEngine.Object)) ||
				    info.DeclaringType.Equals(typeof(Component)) )
					continue;

				// Only events that have a raise method are stored, wrapped as a delegate of the
				// event's handler type.
				var method = info.GetRaiseMethod();
				if(method != null)
				{
					var d = System.Delegate.CreateDelegate(info.EventHandlerType, method);
					eventDictionary.Add(info.Name, d);	
				}
			}
		}
		
		public void GetProperties(IGUIComponent component)
		{
			PropertyInfo[] properties = component.GetType().GetProperties();

			for(int i = 0; i < properties.Length; ++i)
			{
				PropertyInfo info = properties[i];
				
				// Only read-write properties declared below Unity's base classes qualify; a null
				// BaseType, as for interfaces or object, is skipped, which also guards the
				// BaseType checks below.
				if(!info.CanRead || !info.CanWrite ||
				   info.DeclaringType.Equals(typeof(MonoBehaviour)) || 
				   info.DeclaringType.Equals(typeof(UnityEngine.Object)) ||
				   info.DeclaringType.Equals(typeof(Component)) ||
				   info.PropertyType.BaseType == null)
					continue;

				// Direct ValueType subclasses cover structs such as int, float, Vector2 and Color;
				// enums derive from Enum instead and are matched next.
				if( info.PropertyType.Equals(typeof(string)) || 
					info.PropertyType.BaseType.Equals(typeof(ValueType)) )
				{
					propertyDictionary.Add(info.Name, info.GetValue(component, null));
					continue;
				}

				if( info.PropertyType.BaseType.Equals(typeof(System.Enum)) )
				{
					propertyDictionary.Add(info.Name, info.GetValue(component, null));
					continue;
				}

				// Matches only direct subclasses, e.g. GUISkin through ScriptableObject or
				// Texture2D through Texture; a property typed Texture itself falls through to the
				// error log.
				if( info.PropertyType.BaseType.Equals(typeof(ScriptableObject)) ||
					info.PropertyType.BaseType.Equals(typeof(Texture)) )
				{
					propertyDictionary.Add(info.Name, info.GetValue(component, null));
					continue;
				}

				// Failed to recognize the type!
				Debug.LogError(info.Name + " : " + info.PropertyType + " : " + info.PropertyType.BaseType + " : " + info.GetValue(component, null));
			}
		}
		
		public void RemoveEvent(string name)
		{
			eventDictionary.Remove(name);
		}
		
		public void RemoveProperty(string name)
		{
			propertyDictionary.Remove(name);
		}
		
		private List<IGUITemplate> childTemplates = new List<IGUITemplate>();
		private string componentType = "";
		private Dictionary<string, System.Delegate> eventDictionary = new Dictionary<string, System.Delegate>();
		private Dictionary<string, object> propertyDictionary = new Dictionary<string, object>();
		private Transform referencedObject;
	}
}
