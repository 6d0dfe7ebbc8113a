/*
 * Dialog shell that builds its markup and binds the given SCORM view model.
 */
using System.Windows.Controls;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.SCORM
{
    public partial class SCORMOptionsDialog : ReusableDialogContent
    {
        public SCORMOptionsDialog(SCORMOptionsDialogViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
        }
    }
}
