using Identity.Product.Common.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// Represents an item from the released keys collections
    /// </summary>
    public class KeyItem
    {
        /// <summary>
        /// Contains the product that this key will unlock
        /// </summary>
        [DataMember(Name = "product")]
        public string Product { get; set; }

        /// <summary>
        /// The version of the product 
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// The type of key that this is
        /// </summary>
        [DataMember(Name = "keyType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public KeyType KeyType { get; set; }

        /// <summary>
        /// Is this a known key that we want to chomp on
        /// </summary>
        [DataMember(Name = "isCounterfeitKey")]
        public bool IsCounterfeitKey { get; set; }
    }
}
