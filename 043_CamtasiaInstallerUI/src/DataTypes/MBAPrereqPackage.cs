/*
 * Identifies the prerequisite package, which GetInstallationSize leaves out of the total.
 */
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.DataTypes;

public class MBAPrereqPackage
{
    [XmlAttribute("PackageId")]
    public string PackageId { get; set; }
}
