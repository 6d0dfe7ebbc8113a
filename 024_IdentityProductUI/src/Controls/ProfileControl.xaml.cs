/*
 * Code-behind for a profile user control whose only logic is loading its XAML-defined content in
 * the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for ProfileControl.xaml
    /// </summary>
    public partial class ProfileControl : UserControl
    {
        public ProfileControl()
        {
            InitializeComponent();
        }
    }
}
