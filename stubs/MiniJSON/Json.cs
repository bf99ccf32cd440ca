// Stand-in for MiniJSON: toJson on a Hashtable, handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		public static string toJson(this Hashtable obj) {
			return JsonSerializer.Serialize(Plain(obj));
		}

		// Tables become Dictionary<string, object> and lists List<object>, all the way down; other values stay.
		static object Plain(object value) {
			if (value is IDictionary) {
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (DictionaryEntry entry in (IDictionary)value) {
					table[entry.Key.ToString()] = Plain(entry.Value);
				}
				return table;
			}
			if (value is IList) {
				List<object> list = new List<object>();
				foreach (object item in (IList)value) {
					list.Add(Plain(item));
				}
				return list;
			}
			return value;
		}
	}
}
