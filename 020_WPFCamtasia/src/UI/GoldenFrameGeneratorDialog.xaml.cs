/*
 * A reusable dialog for golden frame generation that creates its own view model and exposes the
 * chosen interest category and the project-dimensions check box to the caller.
 */
using System.Windows;
using System.Windows.Controls;
using WPFSharedFiles.Dialogs;
using InteropDependencies;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for GoldenFrameGeneratorDialog.xaml
    /// </summary>
    public partial class GoldenFrameGeneratorDialog : ReusableDialogContent
    {
        public GoldenFrameGeneratorDialog()
        {
            InitializeComponent();
            // Both properties below read through to this view model, so their values reflect the
            // user's choices.
            ViewModel = new GoldenFrameGeneratorDialogViewModel();
        }

        public GFInterestType SelectedCategory
        {
            get { return (ViewModel as GoldenFrameGeneratorDialogViewModel).SelectedCategory; }
        }

        public bool UseProjectDimensions
        {
            // Comes from the view model's IsChecked flag.
            get { return (ViewModel as GoldenFrameGeneratorDialogViewModel).IsChecked; }
        }
    }
}
