/*
 * Wraps the installer's single WPF window so view models can show it as a modal dialog, close it
 * with a result, and switch the UI language. SetView must run first, because every other window
 * call reads the stored window.
 */
using System.Globalization;
using System.Threading;
using System.Windows;
using CSBA.Interfaces;
using CSBA.Properties;
using CSBA.Localization;
using NeverTranslateNS;

namespace CSBA.ViewModel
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

            // This is set before the event is raised so that handlers calling
            // Resources.ResourceManager.GetString read the new language.
            Resources.Culture = cultureInfo;

            CultureObserver.RaiseCultureChanged(this);
        }
    }
}
