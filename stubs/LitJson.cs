// Replacement for LitJSON's JsonMapper (a JSON mapper that Unity projects copy in; no registry
// serves it): public fields and nested dictionaries to JSON and back, handed on to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
	public static class JsonMapper
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// A null obj throws here, while LitJSON's ToJson writes null.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

		public static T ToObject<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
