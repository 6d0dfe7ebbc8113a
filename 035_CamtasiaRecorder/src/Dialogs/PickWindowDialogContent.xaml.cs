/*
 * Code-behind that binds the given window-picking view model as DataContext. When the dialog
 * closes, it copies the view model's chosen window into SelectedWindow for the caller to read.
 */
using WPFRecorderInteropTypes.DataTypes;
using System.Diagnostics.CodeAnalysis;
using WPFSharedFiles.Dialogs;

namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Interaction logic for PickWindowDialogContent.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PickWindowDialogContent : ReusableDialogContent
    {
        private readonly PickWindowViewModel _viewModel;

        public WindowInformation SelectedWindow { get; private set; }

        public PickWindowDialogContent(PickWindowViewModel viewModel)
        {
            this.InitializeComponent();
            this._viewModel = viewModel;
            this.DataContext = viewModel;
        }

        public override void OnReusableDialogClosed()
        {
            // Copied without any condition at close. SelectedWindow stays null until then and
            // afterwards holds whatever was selected, which may be null.
            this.SelectedWindow = this._viewModel.SelectedWindow;
        }
    }
}
