/*
 * Dialog content that builds its XAML-defined layout first and then assigns the supplied media
 * properties view model as its ViewModel.
 */
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// Interaction logic for MediaPropertiesDialog.xaml
/// </summary>
public partial class MediaPropertiesDialog : ReusableDialogContent
{
    public MediaPropertiesDialog(MediaPropertiesViewModel viewModel)
    {
        InitializeComponent();
        ViewModel = viewModel;
    }
}
