using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// Interaction logic for TemplateManagerContent.xaml: the template list shown in the template
    /// manager dialog.
    /// </summary>
    public partial class TemplateManagerContent : ReusableDialogContent
    {
        /// <summary>
        /// The view model is set after InitializeComponent, once the XAML has loaded.
        /// </summary>
        public TemplateManagerContent(TemplateManagerViewModel templateManagerViewModel)
        {
            InitializeComponent();
            ViewModel = templateManagerViewModel;
        }
    }
}
