using System;

namespace TorroTro
{
    /// <summary>
    /// The product and version a check for updates is made for, and the ring it follows.
    /// </summary>
    public class ProductInfo
    {
        public ProductInfo(string name, Version version)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Version = version ?? throw new ArgumentNullException(nameof(version));
        }

        public string Name { get; }

        public Version Version { get; }

        public Ring Ring { get; set; }
    }
}
