using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using SupportTool.Properties;

namespace SupportTool.Main
{
    /// <summary>
    /// Reads the products' configuration files, one JSON file per product in the configuration
    /// folder. A file is valid when it reads as a product with a name and every collection path.
    /// </summary>
    public class ConfigFileHelper
    {
        private readonly string _configDirectory;

        public ConfigFileHelper(string configDirectory)
        {
            _configDirectory = configDirectory;
        }

        public List<string> GetAppsWithValidConfigFiles()
        {
            return ReadValidConfigFiles().Select(product => product.ProductName).ToList();
        }

        /// <summary>
        /// Loads the named product's paths into <see cref="Product.Default"/>. With no valid file for
        /// it, the settings are left empty.
        /// </summary>
        public void UpdateConfigProperties(string product)
        {
            Product.Default = ReadValidConfigFiles().FirstOrDefault(config => config.ProductName == product) ?? new Product();
        }

        public static List<string> GetLicenseCachePaths()
        {
            return new List<string>(Product.Default?.LicenseCachePaths ?? new List<string>());
        }

        public static List<string> GetCustomPaths()
        {
            return new List<string>(Product.Default?.CustomPaths ?? new List<string>());
        }

        private IEnumerable<Product> ReadValidConfigFiles()
        {
            if (!Directory.Exists(_configDirectory))
            {
                return Enumerable.Empty<Product>();
            }

            return Directory.EnumerateFiles(_configDirectory, "*.json")
                .OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .Select(ReadConfigFile)
                .Where(IsValid);
        }

        private static Product ReadConfigFile(string file)
        {
            try
            {
                return JsonSerializer.Deserialize<Product>(File.ReadAllText(file));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private static bool IsValid(Product product)
        {
            return product != null
                   && new[] { product.ProductName, product.ProductMajorVersion, product.FeaturePath, product.RegInfoPath, product.ProductDiag, product.CrashDumpPath }
                       .All(value => !string.IsNullOrWhiteSpace(value));
        }
    }
}
