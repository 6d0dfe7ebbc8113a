/*
 * Code-behind for the quick-properties text user control; it only loads the control's XAML-defined
 * content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFCamtasia.Features.QuickProperties
{
    public partial class QuickPropertiesTextControl : UserControl
    {
        public QuickPropertiesTextControl()
        {
            InitializeComponent();
        }
    }
}
