// Stand-in for JsonFx.Serialization.JsonWriter (hands the work on to System.Text.Json).
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace JsonFx.Serialization
{
    public class JsonWriter
    {
        /// <summary>
        /// Enums are written as numbers here; JsonFx writes their names.
        /// </summary>
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SkipIgnored } }
        };

        public static string Serialize(object value)
        {
            return JsonSerializer.Serialize(value, value == null ? typeof(object) : value.GetType(), Options);
        }

        private static void SkipIgnored(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (info.Properties[i].AttributeProvider != null
                    && info.Properties[i].AttributeProvider.IsDefined(typeof(JsonFx.Json.JsonIgnoreAttribute), true))
                    info.Properties.RemoveAt(i);
            }
        }
    }
}
