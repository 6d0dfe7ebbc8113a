/*
 * Lets Newtonsoft.Json read a property declared as a generic interface by building a concrete type
 * from the generic type definition given to the constructor. ReadJson builds that type from the
 * requested type's generic arguments and deserializes into it. CanWrite is false, so writing is
 * left to the serializer's normal handling.
 */
using System;
using Newtonsoft.Json;

namespace Theming.Model.JsonConversion
{
    public class InterfaceToConcreteGenericJsonConverter : Newtonsoft.Json.JsonConverter
    {
        private readonly Type _genericTypeDefinition;

        public InterfaceToConcreteGenericJsonConverter(Type genericTypeDefinition)
        {
            _genericTypeDefinition = genericTypeDefinition ?? throw new ArgumentNullException(nameof(genericTypeDefinition));
        }

        public override bool CanConvert(Type objectType)
        {
            throw new NotSupportedException();
        }

        private Type MakeGenericType(Type objectType)
        {
            // A non-generic definition is returned unchanged. An open one is closed over
            // objectType's arguments: for example, ThemeSettings<> with IThemeSettings<Color>
            // gives ThemeSettings<Color>.
            if (!_genericTypeDefinition.IsGenericTypeDefinition)
            {
                return _genericTypeDefinition;
            }

            try
            {
                var innerTypes = objectType.GetGenericArguments();
                return _genericTypeDefinition.MakeGenericType(innerTypes);
            }
            catch (Exception exception)
            {
                // Failures such as a mismatched argument count are rethrown with the original
                // exception kept as the inner exception.
                throw new JsonSerializationException(
                    $"Unable to construct concrete type from generic {_genericTypeDefinition} and desired type {objectType}",
                    exception);
            }
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            var supportedType = MakeGenericType(objectType);
            return serializer.Deserialize(reader, supportedType);
        }

        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
