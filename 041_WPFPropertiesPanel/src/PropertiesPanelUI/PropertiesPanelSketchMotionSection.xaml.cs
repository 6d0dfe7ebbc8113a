/*
 * Code-behind for a user control whose elements are all declared in XAML; the constructor's single
 * call builds them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for PropertiesPanelSketchMotionSection.xaml
    /// </summary>
    public partial class PropertiesPanelSketchMotionSection : UserControl
    {
        [SuppressMessage("xFrequent", "xUnusedPrivateMembers", Justification = "Auto generated code")]
        public PropertiesPanelSketchMotionSection()
        {
            // Must run before any code touches the named elements.
            InitializeComponent();
        }
    }
}
