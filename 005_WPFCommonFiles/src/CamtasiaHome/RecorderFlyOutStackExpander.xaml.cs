/*
 * Code-behind for a user control whose content is defined in XAML; the constructor only loads that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// Interaction logic for RecorderFlyOutStackExpander.xaml
    /// </summary>
    public partial class RecorderFlyOutStackExpander : UserControl
    {

        public RecorderFlyOutStackExpander()
        {
            // Without this call, the XAML-declared elements are never created.
            InitializeComponent();
        }
    }
}
