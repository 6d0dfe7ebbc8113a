using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace WPFCommonFiles.Exporter.Presets
{
    /// <summary>
    /// This class is needed to serialize/deserialize known quality presets that may be from a previous build.
    /// </summary>
    public class KnownTypesBinder : ISerializationBinder
    {
        public IList<Type> KnownTypes { get; } = new List<Type>();

        /// <summary>
        /// Types are matched by short name only, ignoring assembly and namespace. Two known types
        /// with the same name make SingleOrDefault throw, and an unknown name returns null.
        /// </summary>
        public Type BindToType(string assemblyName, string typeName)
        {
            return KnownTypes.SingleOrDefault(t => t.Name == typeName);
        }

        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // No assembly name is written, so stored presets record only the short type name.
            assemblyName = null;
            typeName = serializedType.Name;
        }
    }
}
