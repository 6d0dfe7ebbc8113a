// Stands in for Codeplex.Data.DynamicJson: JSON text to a dynamic object and objects to JSON text.
using System.Dynamic;
using System.Text.Json;

namespace Codeplex.Data
{
    /// <summary>
    /// A parsed JSON value whose members are read through dynamic member access.
    /// </summary>
    public class DynamicJson : DynamicObject
    {
        private readonly JsonElement _element;

        private DynamicJson(JsonElement element)
        {
            _element = element;
        }

        /// <summary>
        /// Parses JSON text; objects and arrays come back as DynamicJson, other values as bool,
        /// double, string or null.
        /// </summary>
        public static dynamic Parse(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                return ToValue(document.RootElement.Clone());
            }
        }

        /// <summary>
        /// Writes the public properties of the object as JSON text.
        /// </summary>
        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object));
        }

        /// <summary>
        /// A missing member, or member access on an array, fails the binding.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (_element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(binder.Name, out var property))
            {
                result = ToValue(property);
                return true;
            }

            result = null;
            return false;
        }

        private static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    return element.GetDouble();
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
                default:
                    return new DynamicJson(element);
            }
        }
    }
}
