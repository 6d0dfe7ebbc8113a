using System.Windows.Controls;

namespace WPFCommonFiles.LoudnessNormalization.Modules
{
    /// <summary>
    /// The target loudness field of a settings page; its DataContext is a
    /// TargetLoudnessModifierViewModel.
    /// </summary>
    public partial class TargetLoudnessModifierControl : UserControl
    {
        public TargetLoudnessModifierControl()
        {
            InitializeComponent();
        }
    }
}
