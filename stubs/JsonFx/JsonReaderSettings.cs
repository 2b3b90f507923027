// Stand-in for JsonFx.Serialization.JsonReaderSettings (reader options; the work is done by System.Text.Json).
namespace JsonFx.Serialization
{
    public class JsonReaderSettings
    {
        public bool AllowNullValueTypes { get; set; }
    }
}
