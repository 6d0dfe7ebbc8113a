/*
 * Configures a dialog body as a plain Yes/No confirmation. The constructor gives the dialog its
 * own view model, and that view model hides the close button and the checkbox. It then shows two
 * action buttons whose labels come from localized resources.
 */
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using ConfirmAssetDeletionViewModel = WPFCamtasia.Library.ConfirmAssetDeletionViewModel;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for ConfirmAssetDeletionDialog.xaml
    /// </summary>
    public partial class ConfirmAssetDeletionDialog : ReusableDialogContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmAssetDeletionDialog"/> class.
        /// </summary>
        public ConfirmAssetDeletionDialog()
        {
            // The view model is assigned before InitializeComponent, so it already exists when the
            // XAML markup loads.
            ViewModel = new ConfirmAssetDeletionViewModel();
            InitializeComponent();
        }
    }

    /// <summary>
    /// The using alias at the top of the file makes ConfirmAssetDeletionViewModel resolve to this
    /// internal class.
    /// </summary>
    internal class ConfirmAssetDeletionViewModel : ReusableDialogViewModel
    {
        public ConfirmAssetDeletionViewModel()
        {
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            // The primary button is labeled Yes and the secondary button is labeled No.
            PrimaryButtonText = WPFElementsRes.Properties.Resources.IDS_Yes;
            SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_No;
        }
    }
}
