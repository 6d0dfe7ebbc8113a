/*
 * Shows a fixed status text while the updater is checking.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Updater
{
    public class CheckingForUpdateStateViewModel : UpdaterStateViewModelBase
    {
        public string Text
        {
            get { return NeverTranslateClass.NeverTranslate("Checking for updates..."); }
        }
    }
}
