/*
 * Grid-derived control whose children and layout come entirely from its companion XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.Transitions
{
    /// <summary>
    /// Interaction logic for TransitionHeaderControl.xaml
    /// </summary>
    public partial class TransitionHeaderControl : Grid
    {
        public TransitionHeaderControl()
        {
            // Builds the XAML-defined children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
