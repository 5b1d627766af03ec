// Stand-in for Unity's WWWForm: form fields that WWW posts as application/x-www-form-urlencoded.
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName ?? "", value ?? ""));
		}

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }

		/// <summary>The request body: the fields, URL-encoded, in the order they were added.</summary>
		internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
	}
}
