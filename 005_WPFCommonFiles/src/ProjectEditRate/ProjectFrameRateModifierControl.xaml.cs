/*
 * UserControl code-behind; the constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.ProjectEditRate
{
    public partial class ProjectFrameRateModifierControl : UserControl
    {
        public ProjectFrameRateModifierControl()
        {
            InitializeComponent();
        }
    }
}
