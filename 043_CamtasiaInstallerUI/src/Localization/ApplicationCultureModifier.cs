using System.Globalization;
using System.Threading;
using CamtasiaInstallerUI.Properties;

namespace CamtasiaInstallerUI.Localization;

/// <summary>
/// Switches the UI language of the running setup: the thread's cultures and the resource culture,
/// then tells the observers so the shown texts are read again.
/// </summary>
public class ApplicationCultureModifier : IApplicationCultureModifier
{
    public void SetApplicationCulture(CultureInfo culture)
    {
        Thread.CurrentThread.CurrentCulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
        Resources.Culture = culture;

        CultureObserver.RaiseCultureChanged(this);
    }
}
