/*
 * Code-behind that only loads the XAML markup of a badge control derived from Border.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Snagit
{
    public partial class StepCaptureBadge : Border
    {
        public StepCaptureBadge()
        {
            InitializeComponent();
        }
    }
}
