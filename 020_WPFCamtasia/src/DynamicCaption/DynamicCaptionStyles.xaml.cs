/*
 * Code-behind for a Grid-derived styles view whose constructor only builds its XAML-declared
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// Interaction logic for DynamicCaptionStyles.xaml
    /// </summary>
    public partial class DynamicCaptionStyles : Grid
    {
        #region Init
        public DynamicCaptionStyles()
        {
            InitializeComponent();
        }

        #endregion
    }
}
