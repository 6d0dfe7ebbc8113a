/*
 * Dialog content for improving speech-to-text; it loads its XAML and uses the supplied view model
 * as the data context for its bindings.
 */
using System.Windows.Controls;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.UI
{
    public partial class ImproveSpeechToTextDialog : ReusableDialogContent
    {
        public ImproveSpeechToTextDialog(ImproveSpeechToTextDialogViewModel speechToTextDlgViewModel)
        {
            InitializeComponent();
            DataContext = speechToTextDlgViewModel;
        }
    }
}
