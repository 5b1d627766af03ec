// Stand-in for Unity's PlayerPrefs: small values kept across runs. Unity on Linux keeps them under
// ~/.config/unity3d; here one file there holds a "key=value" line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string File { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "prefs"); } }

		static Dictionary<string, string> Read()
		{
			if (!System.IO.File.Exists(File)) return new Dictionary<string, string>();
			return System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			Directory.CreateDirectory(Path.GetDirectoryName(File));
			System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
