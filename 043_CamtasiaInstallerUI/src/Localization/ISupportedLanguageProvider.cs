/*
 * Contract listing the cultures the installer offers.
 */
using System.Collections.Generic;
using System.Globalization;

namespace CamtasiaInstallerUI.Localization;

public interface ISupportedLanguageProvider
{
    IEnumerable<CultureInfo> GetSupportedLanguages();
}
