/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace WPFCamtasia.Features.QuickProperties
{
    public partial class QuickPropertiesTab : UserControl
    {
        public QuickPropertiesTab()
        {
            InitializeComponent();
        }
    }
}
