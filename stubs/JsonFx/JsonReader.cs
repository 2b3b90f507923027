// Stand-in for JsonFx.Serialization.JsonReader (hands the work on to System.Text.Json).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Serialization
{
    public class JsonReader
    {
        private readonly string _input;
        private readonly JsonReaderSettings _settings;

        public JsonReader(string input, JsonReaderSettings settings)
        {
            _input = input;
            _settings = settings;
        }

        public static T Deserialize<T>(string input)
        {
            return (T)new JsonReader(input, new JsonReaderSettings()).Read(typeof(T), false);
        }

        // Plain graphs (object, Dictionary<string, object>) come back as JsonFx gives them:
        // objects as Dictionary<string, object>, arrays as object[], numbers as int, long or double.
        public object Read(Type type, bool ignoreErrors)
        {
            try
            {
                if (type == typeof(object) || type == typeof(Dictionary<string, object>))
                {
                    using (JsonDocument doc = JsonDocument.Parse(_input))
                        return ToPlain(doc.RootElement);
                }
                return JsonSerializer.Deserialize(_input, type, JsonWriter.Options);
            }
            catch (Exception) when (ignoreErrors)
            {
                return null;
            }
        }

        private static object ToPlain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) map[p.Name] = ToPlain(p.Value);
                    return map;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(ToPlain(item));
                    return list.ToArray();
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    if (e.TryGetInt32(out int i)) return i;
                    if (e.TryGetInt64(out long l)) return l;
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
}
