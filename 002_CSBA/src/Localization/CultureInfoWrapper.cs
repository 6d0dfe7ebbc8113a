/*
 * Returns the culture the operating system was installed with, through the ICultureRetriever
 * interface.
 */
using System.Globalization;

namespace CSBA.Localization
{
    public class CultureInfoWrapper : ICultureRetriever
    {
        public CultureInfo GetLocalMachineCultureInfo()
        {
            return CultureInfo.InstalledUICulture;
        }
    }
}
