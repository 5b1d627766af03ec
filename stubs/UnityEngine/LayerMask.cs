// Stand-in for Unity's LayerMask: layer names. Unity's built-in layers keep their numbers;
// any other name gets the next free user layer (8 up) the first time it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
