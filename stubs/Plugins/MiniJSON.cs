// Stand-in for MiniJSON: JSON text <-> Hashtable/ArrayList/double/string/bool/null, parsing handed to System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null)
			return null;
		try {
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject())
				table[p.Name] = Read(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray())
				list.Add(Read(item));
			return list;
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}

	public static string jsonEncode(object json)
	{
		using (MemoryStream stream = new MemoryStream()) {
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(writer, json);
			return System.Text.Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		switch (value) {
		case null: w.WriteNullValue(); break;
		case string s: w.WriteStringValue(s); break;
		case bool b: w.WriteBooleanValue(b); break;
		case float f: w.WriteNumberValue(f); break;
		case double d: w.WriteNumberValue(d); break;
		case decimal m: w.WriteNumberValue(m); break;
		case ulong u: w.WriteNumberValue(u); break;
		case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(value)); break;
		case IDictionary dict:
			w.WriteStartObject();
			foreach (DictionaryEntry entry in dict) {
				w.WritePropertyName(entry.Key.ToString());
				Write(w, entry.Value);
			}
			w.WriteEndObject();
			break;
		case IList list:
			w.WriteStartArray();
			foreach (object item in list)
				Write(w, item);
			w.WriteEndArray();
			break;
		default: w.WriteStringValue(value.ToString()); break;
		}
	}
}
