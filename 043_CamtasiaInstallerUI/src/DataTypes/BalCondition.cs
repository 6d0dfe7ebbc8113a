/*
 * Holds one launch condition and its message, read from XML attributes of the bundle data.
 */
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.DataTypes;

public class BalCondition
{
    [XmlAttribute("Condition")]
    public string? Condition { get; set; }

    [XmlAttribute("Message")]
    public string? Message { get; set; }
}
