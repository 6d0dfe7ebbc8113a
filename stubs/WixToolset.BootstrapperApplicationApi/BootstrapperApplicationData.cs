// Stand-in for the WiX bootstrapper application API: the data file that describes the bundle.
using System.IO;
using System.Linq;
using System.Xml.Linq;
#if WIX_MBA_CORE
namespace WixToolset.Mba.Core
#else
namespace WixToolset.BootstrapperApplicationApi
#endif
{
    /// <summary>
    /// Reads BootstrapperApplicationData.xml, which the bundle ships beside the application:
    /// its packages (WixPackageProperties), their MSI features (WixPackageFeatureInfo) and the
    /// variables the command line may set (WixStdbaOverridableVariable).
    /// </summary>
    public class BootstrapperApplicationData
    {
        public const string DefaultFileName = "BootstrapperApplicationData.xml";

        /// <summary>
        /// Reads the data file from the folder this assembly was loaded from.
        /// </summary>
        public BootstrapperApplicationData()
            : this(Path.Combine(Path.GetDirectoryName(typeof(BootstrapperApplicationData).Assembly.Location), DefaultFileName))
        {
        }

        public BootstrapperApplicationData(string path)
        {
            var elements = XDocument.Load(path).Descendants().ToList();
            foreach (var element in elements.Where(e => e.Name.LocalName == "WixPackageProperties"))
            {
                Bundle.Packages.Add(new PackageInfo((string)element.Attribute("Package")));
            }

            foreach (var element in elements.Where(e => e.Name.LocalName == "WixPackageFeatureInfo"))
            {
                var package = Bundle.Packages.FirstOrDefault(p => p.Id == (string)element.Attribute("Package"));
                package?.Features.Add((string)element.Attribute("Feature"));
            }

            foreach (var element in elements.Where(e => e.Name.LocalName == "WixStdbaOverridableVariable"))
            {
                Bundle.OverridableVariables.Names.Add((string)element.Attribute("Name"));
            }
        }

        public BundleInfo Bundle { get; } = new BundleInfo();
    }
}
