/*
 * Code-behind for a dialog body that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs;

public partial class ComboBoxReusableDialogContent : ReusableDialogContent
{
    public ComboBoxReusableDialogContent()
    {
        InitializeComponent();
    }
}
