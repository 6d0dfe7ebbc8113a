/*
 * User control for the marketing animation; its code only loads the XAML layout.
 */
namespace CamtasiaInstallerUI
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for MarketingAnimation.xaml
    /// </summary>
    public partial class MarketingAnimation : UserControl
    {
        public MarketingAnimation()
        {
            InitializeComponent();
        }
    }
}
