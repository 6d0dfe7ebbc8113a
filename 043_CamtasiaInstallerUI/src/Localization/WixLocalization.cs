/*
 * Deserialization target for a WiX localization file. It holds the Culture attribute and every
 * String element, in file order, as Id and Value pairs.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.Localization;

[XmlRoot(
    ElementName = "WixLocalization",
    DataType = "string",
    IsNullable = true,
    Namespace = "http://wixtoolset.org/schemas/v4/wxl"
)]
public class WixLocalization
{
    [XmlAttribute("Culture")]
    public string? Culture { get; set; }

    [XmlElement("String")]
    public Collection<WixString> BootstrapperStrings { get; } = new();
}
