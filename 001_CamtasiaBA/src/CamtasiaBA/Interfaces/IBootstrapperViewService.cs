/*
 * Abstracts assigning, showing modally and closing the bootstrapper window, plus switching the
 * application culture.
 */
using System.Globalization;
using System.Windows;

namespace CamtasiaBA.Interfaces
{
  public interface IBootstrapperViewService
  {
    void CloseView(bool dialogResult);
    bool? ShowViewAsDialog();
    void SetView(Window window);
    void ChangeCulture(CultureInfo cultureInfo);
  }
}
