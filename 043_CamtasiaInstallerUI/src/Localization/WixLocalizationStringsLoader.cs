/*
 * Loads one culture's strings from a file named Bootstrapper.<culture name>.wxl in
 * WorkingDirectory. It first checks that the file exists and throws FileNotFoundException if not,
 * then deserializes it. WorkingDirectory defaults to the executing assembly's folder and can be
 * reassigned before Load is called.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Localization;

public class WixLocalizationStringsLoader : IWixLocalizationStringsLoader
{
    string LocateLocalizationFilePath(CultureInfo culture)
    {
        // Example: culture fr-FR gives Bootstrapper.fr-FR.wxl, and the invariant culture, whose
        // name is empty, gives Bootstrapper..wxl.
        var localizationFilePath = Path.Combine(WorkingDirectory, NeverTranslateClass.NeverTranslate($"Bootstrapper.{culture.Name}.wxl"));

        if (!File.Exists(localizationFilePath))
        {
            // This exception type is the one WixStringLocalizer.Localize catches to fall back to
            // the English text.
            throw new FileNotFoundException(NeverTranslateClass.NeverTranslate($"WixLocalization file for culture {culture.Name} is not in the bundle"), localizationFilePath);
        }

        return localizationFilePath;
    }

    WixLocalization ParseLocalizationFile(string localizationFilePath)
    {
        var serializer = new XmlSerializer(typeof(WixLocalization));

        using var reader = new StreamReader(localizationFilePath);
        return (WixLocalization)serializer.Deserialize(reader)!;
    }

    public WixLocalization Load(CultureInfo culture)
    {
        var localizationFilePath = LocateLocalizationFilePath(culture);
        return ParseLocalizationFile(localizationFilePath);
    }

    public string WorkingDirectory { get; set; } = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)!;
}
