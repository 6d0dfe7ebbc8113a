using System.Collections.Generic;
using System.Globalization;

namespace CSBA.Localization
{
    /// <summary>
    /// Gets all supported language provider for the bootstrapper.
    /// </summary>
    public interface ISupportedLanguageProvider
    {
        /// <summary>
        /// Gets an enumeration of supported languages
        /// </summary>
        /// <returns>Enumeration of supported languages</returns>
        IEnumerable<CultureInfo> GetSupportedLanguages();
    }
}
