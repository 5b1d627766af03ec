using System;

using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	/*! \file GUIType.cs
	 *	\brief A GUI Type
	 */
	
	/*! \brief GUI Singleton, used to keep data persistent when using the component in the editor 
	 *		while at the same time keeping a clean separation for in-game usage (where it's not 
	 *		necessary)
	 */
	[Serializable]
	public abstract class AGUIType : ScriptableObject, IGUIType {
		/// <summary>
		/// Hidden but serialized, so the identifier survives editor reloads.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private string identifier = "";
		
		public void Initialize(IGUIType original)
		{
			
		}
		
		/// <summary>
		/// Sets the identifier that the Identifier property returns.
		/// </summary>
		public void Initialize(string identifier)
		{
			this.identifier = identifier;
		}
		
		public string Identifier
		{
			get { return identifier; }
		}
	}
}
