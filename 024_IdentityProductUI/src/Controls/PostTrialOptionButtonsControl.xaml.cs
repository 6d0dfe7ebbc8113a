/*
 * Code-behind for a user control that only loads its markup and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for PostTrialOptionButtonsControl.xaml
    /// </summary>
    public partial class PostTrialOptionButtonsControl : UserControl
    {
        public PostTrialOptionButtonsControl()
        {
            InitializeComponent();
        }
    }
}
