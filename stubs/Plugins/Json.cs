// Stands in for MiniJSON and Prime31's old Json class: thin adapters over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON {
	public static class Json {
		// Objects, arrays and numbers as MiniJSON (Dictionary, List, long or double) or, if old, as Prime31 (Hashtable, ArrayList, double); null if malformed.
		public static object Deserialize(string json) { return Decode(json, false); }

		internal static object Decode(string json, bool old) {
			try {
				using (JsonDocument d = JsonDocument.Parse(json)) return Conv(d.RootElement, old);
			} catch (JsonException) { return null; }
		}

		static object Conv(JsonElement e, bool old) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					IDictionary m = old ? new Hashtable() : new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) m[p.Name] = Conv(p.Value, old);
					return m;
				case JsonValueKind.Array:
					IList l = old ? new ArrayList() : new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) l.Add(Conv(x, old));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number:
					long n;
					if (!old && e.TryGetInt64(out n)) return n;
					return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

namespace OldPrime31 {
	public static class Json {
		public static object jsonDecode(string json) { return MiniJSON.Json.Decode(json, true); }
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		public static string jsonEncode(object o) { return JsonSerializer.Serialize(o, options); }
	}
}
