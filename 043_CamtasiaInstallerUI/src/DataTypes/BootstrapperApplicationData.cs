/*
 * Root object of the deserialized bundle data. It holds the prerequisite info, launch conditions
 * and package properties, and each repeated XML element becomes one collection entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.DataTypes;

[XmlRoot(
    ElementName = "BootstrapperApplicationData",
    DataType = "string",
    IsNullable = true,
    Namespace = "http://wixtoolset.org/schemas/v4/BootstrapperApplicationData"
)]
public class BootstrapperApplicationData
{
    [XmlElement("WixMbaPrereqInformation")]
    public MBAPrereqPackage? MBAPrereqPackage { get; set; }

    [XmlElement("WixBalCondition")]
    public Collection<BalCondition> LaunchConditions { get; } = new();

    [XmlElement("WixPackageProperties")]
    public Collection<BundlePackage> Packages { get; } = new();

    public long GetInstallationSize()
    {
        // Sums InstalledSize over every package except the prerequisite one. Example: sizes 100
        // and 200 plus a prerequisite of 50 give 300. MBAPrereqPackage is dereferenced once for
        // each package, so it must be set whenever Packages is non-empty.
        return Packages.Where(pkg => pkg.Id != MBAPrereqPackage!.PackageId).Sum(b => b.InstalledSize);
    }

    public string? GetMSIProductCode()
    {
        // Returns null when no package has this id or when that package lacks a ProductCode
        // attribute.
        var camStudioPackage = Packages.FirstOrDefault(pkg => pkg.Id == "CamtasiaStudioInstallerx64");
        return camStudioPackage?.ProductCode;
    }
}
