/*
 * Loads the XAML layout for the window-choice dialog view; this code-behind holds no logic beyond
 * doing that.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CamtasiaRecorder.ViewModels;

namespace CamtasiaRecorder.Views
{
    /// <summary>
    /// Interaction logic for ChooseWindowDialog.xaml
    /// </summary>
    public partial class ChooseWindowDialog : UserControl
    {
        public ChooseWindowDialog()
        {
            this.InitializeComponent();
        }
    }
}
