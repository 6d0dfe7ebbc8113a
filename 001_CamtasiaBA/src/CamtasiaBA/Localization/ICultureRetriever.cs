/*
 * Supplies the local machine culture to DefaultLanguageProvider, keeping it independent of system
 * state.
 */
using System.Globalization;

namespace CamtasiaBA.Localization
{
  public interface ICultureRetriever
  {
    CultureInfo GetLocalMachineCultureInfo();
  }
}
