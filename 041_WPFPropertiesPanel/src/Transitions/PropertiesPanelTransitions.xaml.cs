/*
 * Code-behind that only loads the transitions panel's XAML markup; it adds no properties, handlers
 * or state of its own.
 */
using System.Windows;
using System.Windows.Controls;

using NeverTranslateNS;

using Theming.Colors;

using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.Transitions
{
    /// <summary>
    /// Interaction logic for PropertiesPanelTransitions.xaml
    /// </summary>
    public partial class PropertiesPanelTransitions : UserControl
    {
        public PropertiesPanelTransitions()
        {
            InitializeComponent();
        }
    }
}
