/*
 * Contract for applying a chosen culture across the application.
 */
using System.Globalization;

namespace CamtasiaInstallerUI.Localization;

public interface IApplicationCultureModifier
{
    void SetApplicationCulture(CultureInfo culture);
}
