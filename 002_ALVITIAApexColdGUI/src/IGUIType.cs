/*
 * An item named by an identifier, initialized either from a string or from another IGUIType.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUIType
	{
		string Identifier{get;}
		
		void Initialize(string identifier);
		void Initialize(IGUIType original);
	}
}
