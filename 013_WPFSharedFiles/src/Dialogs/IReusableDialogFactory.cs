/*
 * Creates reusable dialog content of type T and returns the window for that type.
 */
using System.Windows;

namespace WPFSharedFiles.Dialogs
{
    public interface IReusableDialogFactory
    {
        T Create<T>() where T : ReusableDialogContent;
        Window GetWindow<T>() where T : ReusableDialogContent;
    }
}
