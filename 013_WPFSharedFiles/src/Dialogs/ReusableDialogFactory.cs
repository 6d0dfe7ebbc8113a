/*
 * Creates dialog content through an injected delegate and locates an open ReusableDialog by the
 * type of content it hosts.
 */
using System.Linq;
using System.Windows;
using WPFCommonControls.ExtensionMethods;

namespace WPFSharedFiles.Dialogs
{
    public class ReusableDialogFactory : IReusableDialogFactory
    {
        private readonly ReusableDialogContentCreatorFunc _dialogContentCreator;

        public ReusableDialogFactory(ReusableDialogContentCreatorFunc dialogContentCreator)
        {
            _dialogContentCreator = dialogContentCreator;
        }

        public T Create<T>() where T : ReusableDialogContent
        {
            // The delegate gets the requested type, and its result is cast back. Any other type
            // returned throws InvalidCastException.
            return (T)_dialogContentCreator(typeof(T));
        }

        public Window GetWindow<T>() where T : ReusableDialogContent
        {
            // Returns null when no open ReusableDialog holds content of type T.
            return Application.Current.Windows
                .OfType<ReusableDialog>()
                .FirstOrDefault(s => s.FindChildInVisualTree<ReusableDialogContent>() is T);
        }
    }
}
