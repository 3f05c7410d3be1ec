// Replacement for MiniJSON, the one-file JSON reader that Unity projects copy in; no registry
// serves it. Deserialize gives objects as Dictionary<string,object>, arrays as List<object>,
// strings, long or double, bool and null; the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return read(document.RootElement);
			}
		}

		static object read(JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				return e.EnumerateObject().ToDictionary(p => p.Name, p => read(p.Value));
			case JsonValueKind.Array:
				return e.EnumerateArray().Select(read).ToList();
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				return e.TryGetInt64(out long n) ? (object)n : e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
