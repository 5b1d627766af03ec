// Stand-in for Unity's Shader: a named shader; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>The shader of that name (the same object each time).</summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (name == null) return null;
			if (!found.TryGetValue(name, out s) || s.destroyed) {
				s = new Shader { name = name };
				found[name] = s;
			}
			return s;
		}
	}
}
