/*
 * Dialog body that loads its XAML and takes whatever view model the caller supplies.
 */
using System.Windows.Controls;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs;

/// <summary>
/// Interaction logic for FileRemoverDialog.xaml
/// </summary>
public partial class FileRemoverDialog : ReusableDialogContent
{
    public FileRemoverDialog(ReusableDialogViewModel fileRemoverDialogViewModel)
    {
        InitializeComponent();
        ViewModel = fileRemoverDialogViewModel;
    }
}
