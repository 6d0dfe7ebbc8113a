/*
 * Reads BootstrapperApplicationData.xml from the executing assembly's folder and deserializes it.
 * A missing file or malformed XML throws, and nothing here catches the exception.
 */
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using CamtasiaInstallerUI.DataTypes;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Helpers;

public static class BootstrapperApplicationDataLoader
{
    public static BootstrapperApplicationData Load()
    {
        var xmlPath = Path.Combine(
            Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!,
            NeverTranslateClass.NeverTranslate("BootstrapperApplicationData.xml")
        );

        var serializer = new XmlSerializer(typeof(BootstrapperApplicationData));
        // The reader is disposed when Load returns, after deserialization has finished.
        using var reader = new StreamReader(xmlPath);
        return (BootstrapperApplicationData)serializer.Deserialize(reader)!;
    }
}
