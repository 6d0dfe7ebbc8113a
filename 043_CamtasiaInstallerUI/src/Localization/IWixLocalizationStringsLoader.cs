/*
 * Contract for reading the localization strings of one culture.
 */
using System.Globalization;

namespace CamtasiaInstallerUI.Localization;

public interface IWixLocalizationStringsLoader
{
    WixLocalization Load(CultureInfo culture);
}
