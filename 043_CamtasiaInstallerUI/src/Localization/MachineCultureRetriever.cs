/*
 * Returns the current thread's UI culture, read fresh on each call.
 */
using System.Globalization;

namespace CamtasiaInstallerUI.Localization;

public class MachineCultureRetriever : IMachineCultureRetriever
{
    public CultureInfo GetLocalMachineCultureInfo()
    {
        return CultureInfo.CurrentUICulture;
    }
}
