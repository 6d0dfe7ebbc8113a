using System.Collections.Generic;

namespace SupportTool.Properties
{
    /// <summary>
    /// The selected product's settings, loaded from its configuration file by
    /// <see cref="Main.ConfigFileHelper.UpdateConfigProperties"/>. Paths may hold environment
    /// variables such as %LOCALAPPDATA%.
    /// </summary>
    public class Product
    {
        public static Product Default { get; internal set; } = new Product();

        public string ProductName { get; set; }
        public string ProductMajorVersion { get; set; }
        public string FeaturePath { get; set; }
        public string RegInfoPath { get; set; }
        /// <summary>
        /// Name prefix of the product's diagnostic files in the temp folder.
        /// </summary>
        public string ProductDiag { get; set; }
        public string CrashDumpPath { get; set; }
        public List<string> LicenseCachePaths { get; set; }
        public List<string> CustomPaths { get; set; }
    }
}
