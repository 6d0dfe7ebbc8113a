/*
 * Hosts a size-entry dialog whose view model is built from the starting size before the XAML
 * content is initialized.
 */
using System.Windows;
using WPFSharedFiles.Dialogs;
using WPFTimeline.ViewModel;

namespace WPFTimeline.Dialogs;

public partial class GroupSizeDimensionsDlg : ReusableDialogContent
{
    public GroupSizeDimensionsDlg(Size startingSize)
    {
        ViewModel = new GroupSizeDlgViewModel(startingSize);
        InitializeComponent();
    }
}
