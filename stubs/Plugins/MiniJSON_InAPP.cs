// Stand-in for the MiniJSON coder shipped with the in-app billing plug-in: JSON to Hashtable/ArrayList/string/double/long/bool/null and back, through System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// Decoding parses the text with JsonDocument and walks its elements recursively, turning objects
/// into Hashtable and arrays into ArrayList. Encoding streams through a Utf8JsonWriter and tests
/// dictionaries before other enumerables, so a Hashtable becomes an object rather than an array;
/// any other type is written as its ToString text.
/// </summary>
public static class MiniJSON_InAPP
{
    // The decoded value, or null when the text is not JSON.
    public static object jsonDecode(string json)
    {
        if (json == null)
        {
            return null;
        }
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Decode(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Decode(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    table[p.Name] = Decode(p.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Decode(item));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long whole;
                // An integer that fits in a long stays a long, so "3" gives 3L, while "1.5" or a
                // number beyond long's range comes back as a double.
                return e.TryGetInt64(out whole) ? (object)whole : e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    // The JSON text of a dictionary, list, string, number, bool or null.
    public static string jsonEncode(object json)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
            {
                Encode(writer, json);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    static void Encode(Utf8JsonWriter w, object value)
    {
        if (value == null)
        {
            w.WriteNullValue();
        }
        else if (value is string s)
        {
            w.WriteStringValue(s);
        }
        else if (value is bool b)
        {
            w.WriteBooleanValue(b);
        }
        else if (value is IDictionary dict)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry entry in dict)
            {
                w.WritePropertyName(entry.Key.ToString());
                Encode(w, entry.Value);
            }
            w.WriteEndObject();
        }
        else if (value is IEnumerable items)
        {
            w.WriteStartArray();
            foreach (object item in items)
            {
                Encode(w, item);
            }
            w.WriteEndArray();
        }
        else if (value is float || value is double || value is decimal)
        {
            w.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }
        else if (value.GetType().IsPrimitive && !(value is char))
        {
            w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
        else
        {
            w.WriteStringValue(value.ToString());
        }
    }
}
