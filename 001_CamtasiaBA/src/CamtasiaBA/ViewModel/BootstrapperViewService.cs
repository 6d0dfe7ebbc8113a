/*
 * Keeps one WPF window assigned by SetView and drives it: showing it modally, closing it with a
 * dialog result, and switching the thread and resource cultures before notifying CultureObserver
 * listeners. SetView must be called before CloseView or ShowViewAsDialog.
 */
using CamtasiaBA.Interfaces;
using CamtasiaBA.Localization;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace CamtasiaBA.ViewModel
{
  public class BootstrapperViewService : IBootstrapperViewService
  {
    private Window _window;
    public void SetView(Window window)
    {
      _window = window;
    }

    public void CloseView(bool dialogResult)
    {
      _window.DialogResult = dialogResult;
      _window.Close();
    }

    public bool? ShowViewAsDialog()
    {
      return _window.ShowDialog();
    }

    public void ChangeCulture(CultureInfo cultureInfo)
    {
      Thread.CurrentThread.CurrentCulture = cultureInfo;
      Thread.CurrentThread.CurrentUICulture = cultureInfo;
      CamtasiaBA.Properties.Resources.Culture = cultureInfo;

      CultureObserver.RaiseCultureChanged(this);
    }
  }
}
