/*
 * Declares a single setter that records the install language as a culture.
 */
using System.Globalization;

namespace CamtasiaBA.Interfaces
{
  public interface IInstallLanguageProperty
  {
    void SetInstallLanguage(CultureInfo language);
  }
}
