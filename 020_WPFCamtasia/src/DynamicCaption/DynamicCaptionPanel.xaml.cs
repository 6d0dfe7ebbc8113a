/*
 * Code-behind for a Grid-derived panel whose constructor only builds its XAML-declared content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// Interaction logic for DynamicCaptionPanel.xaml
    /// </summary>
    public partial class DynamicCaptionPanel : Grid
    {
        #region Init
        public DynamicCaptionPanel()
        {
            InitializeComponent();
        }

        #endregion

    }
}
