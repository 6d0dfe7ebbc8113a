/*
 * Contract for obtaining the culture the machine reports.
 */
using System.Globalization;

namespace CamtasiaInstallerUI.Localization;

public interface IMachineCultureRetriever
{
    CultureInfo GetLocalMachineCultureInfo();
}
