/*
 * Reports the culture of the operating system's installed UI language through
 * CultureInfo.InstalledUICulture.
 */
using System.Globalization;

namespace CamtasiaBA.Localization
{
  public class CultureInfoWrapper : ICultureRetriever
  {
    public CultureInfo GetLocalMachineCultureInfo()
    {
      return CultureInfo.InstalledUICulture;
    }
  }
}
