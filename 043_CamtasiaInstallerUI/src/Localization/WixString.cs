/*
 * One String element from a localization file. Its Id links the same text across cultures.
 */
using System.Xml.Serialization;

namespace CamtasiaInstallerUI.Localization;

public class WixString
{
    [XmlAttribute("Id")]
    public string? Id { get; set; }

    [XmlAttribute("Value")]
    public string? Value { get; set; }
}
