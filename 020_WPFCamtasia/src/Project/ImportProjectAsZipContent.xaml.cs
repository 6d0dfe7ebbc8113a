/*
 * Hosts the content of the zip-import dialog. It builds the XAML-defined controls, then attaches
 * the view model it was given as this content's ViewModel for the controls to bind against.
 */
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.Project;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// Interaction logic for ImportProjectAsZipContent.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ImportProjectAsZipContent : ReusableDialogContent
    {
        public ImportProjectAsZipContent(ImportProjectAsZipContentViewModel importProjectAsZipContentViewModel)
        {
            InitializeComponent();
            ViewModel = importProjectAsZipContentViewModel;
        }
    }
}
