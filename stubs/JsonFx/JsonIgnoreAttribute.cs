// Stand-in for JsonFx.Json.JsonIgnoreAttribute (marks a member the reader and writer skip).
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}
