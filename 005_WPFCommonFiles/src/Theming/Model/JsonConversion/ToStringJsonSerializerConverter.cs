/*
 * Write-only Json.NET converter that writes any value as the JSON string returned by the value's
 * ToString.
 */
using System;
using Newtonsoft.Json;

namespace Theming.Model.JsonConversion
{
    public class ToStringJsonSerializerConverter : JsonConverter
    {
        /// <summary>
        /// Accepts every type, so it applies to whatever member or type it is attached to.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
        /// <summary>
        /// Because CanRead is false, Json.NET reads such values with its default handling and never
        /// calls the throwing ReadJson.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return false;
            }
        }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override bool CanWrite
        {
            get
            {
                return true;
            }
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }
    }
}
