// Stand-in for the MiniJSON parser: jsonDecode gives an ArrayList for an array, a Hashtable for an
// object, else string, double, bool or null. The parsing is handed on to System.Text.Json.
using System.Collections;
using System.Text.Json;

public class MiniJSON {
	public static object jsonDecode(string json) {
		using (var doc = JsonDocument.Parse(json)) {
			return convert(doc.RootElement);
		}
	}

	private static object convert(JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Array:
			var list = new ArrayList();
			foreach (var item in e.EnumerateArray()) list.Add(convert(item));
			return list;
		case JsonValueKind.Object:
			var table = new Hashtable();
			foreach (var p in e.EnumerateObject()) table[p.Name] = convert(p.Value);
			return table;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
