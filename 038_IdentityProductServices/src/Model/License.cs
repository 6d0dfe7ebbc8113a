/*
 * Holds a profile's license key with its type, activation type, product id and version; every
 * property is XmlIgnore, so XML serialization writes none of them.
 */
using Identity.Product.Common.Model;
using System.Xml.Serialization;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// Summary description for License.
    /// </summary>
    public sealed class License
    {
        [XmlIgnore()]
        public string Key { get; set; }

        [XmlIgnore()]
        public KeyType KeyType { get; set; }

        [XmlIgnore()]
        public ActivationType ActivationType { get; set; }

        [XmlIgnore()]
        public int ProductId { get; set; }

        [XmlIgnore()]
        public string ProductVersion { get; set; }

        [XmlIgnore()]
        public bool IsCounterfeitKey { set; get; }

        /// <summary>
        /// Resets the key and version to empty, the type to Evaluation and the id to 0;
        /// ActivationType and IsCounterfeitKey keep their values.
        /// </summary>
        public void Clear()
        {
            this.Key = string.Empty;
            this.KeyType = KeyType.Evaluation;
            this.ProductId = 0;
            this.ProductVersion = string.Empty;
        }

        /// <summary>
        /// A null source resets through Clear; otherwise only the four properties that Clear resets
        /// are copied.
        /// </summary>
        public void MemberwiseCopy(License copy)
        {
            if (copy == null)
            {
                Clear();
            }
            else
            {
                this.Key = copy.Key;
                this.KeyType = copy.KeyType;
                this.ProductId = copy.ProductId;
                this.ProductVersion = copy.ProductVersion;
            }
        }
    }
}
