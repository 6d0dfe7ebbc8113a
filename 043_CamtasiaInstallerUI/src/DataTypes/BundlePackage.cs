/*
 * One package entry from the bundle data. Id comes from the Package attribute. InstalledSize is
 * zero when the attribute is absent, so such a package adds nothing to the size total.
 */
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.DataTypes;

public class BundlePackage
{
    [XmlAttribute("Package")]
    public string? Id { get; set; }

    [XmlAttribute("InstalledSize")]
    public long InstalledSize { get; set; }

    [XmlAttribute("DisplayName")]
    public string? DisplayName { get; set; }

    [XmlAttribute("ProductCode")]
    public string? ProductCode { get; set; }
}
