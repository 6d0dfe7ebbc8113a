/*
 * Builds the content and view model of the delete-cursor-image confirmation dialog. Only the
 * message text and the primary button label vary.
 */
using WPFCommonFiles.Dialogs;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.CursorPath
{
    public partial class CursorImageConfirmationDialog : ReusableDialogContent
    {
        public CursorImageConfirmationDialog(string content, string primaryButtonContent)
        {
            // Assigned before InitializeComponent so the view model already exists when the markup
            // loads.
            ViewModel = new CursorImageConfirmationViewModel(content, primaryButtonContent);
            InitializeComponent();
        }
    }

    internal class CursorImageConfirmationViewModel : ReusableDialogViewModel
    {
        public CursorImageConfirmationViewModel(string content, string primaryButtonContent)
        {
            // Two buttons and no checkbox. Escape is enabled, the secondary button always reads
            // Cancel, and the header is always the delete-cursor text.
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            EnableEscapeKey = true;
            PrimaryButtonText = primaryButtonContent;
            SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_Cancel;
            HeaderText = WPFElementsRes.Properties.Resources.IDS_Cursor_Image_Delete;
            Content = content;
        }

        public string Content { get; private set; }
    }
}
