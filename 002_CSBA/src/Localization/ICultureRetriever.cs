using System.Globalization;

namespace CSBA.Localization
{
    /// <summary>
    /// Used by things that need to lookup the current installed os language
    /// </summary>
    public interface ICultureRetriever
    {
        /// <summary>
        /// Gets the current culture of the Operating System.
        /// </summary>
        /// <returns></returns>
        CultureInfo GetLocalMachineCultureInfo();
    }
}
