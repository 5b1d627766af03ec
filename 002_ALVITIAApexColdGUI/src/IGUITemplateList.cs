/*
 * A template list bound to an optional parent Transform, under which its templates are built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ALVITIA.Apex.ColdGUI
{
	public interface IGUITemplateList : IList<IGUITemplate>
	{
		Transform Parent{get;}
	}
}
