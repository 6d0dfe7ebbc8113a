/*
 * Code-behind for a user control whose content comes entirely from its XAML markup, which the
 * constructor loads.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelBlurSection.xaml
    /// </summary>
    public partial class PropertiesPanelBlurSection : UserControl
    {
        /// <summary>
        /// Silences the xUnusedPrivateMembers rule for this constructor.
        /// </summary>
        [SuppressMessage("xFrequent", "xUnusedPrivateMembers", Justification = "Auto generated code")]
        public PropertiesPanelBlurSection()
        {
            InitializeComponent();
        }
    }
}
