using System.Windows;

namespace SupportTool.Main
{
    public partial class UploadDialog : Window
    {
        public UploadDialog()
        {
            InitializeComponent();
            Title = SupportTool.Resources.ObsaDexSupportTitleText;
            // The view model decides whether the window may close yet.
            Closing += (sender, e) => (DataContext as UploadViewModel)?.WindowClosing.Execute(e);
        }
    }
}
