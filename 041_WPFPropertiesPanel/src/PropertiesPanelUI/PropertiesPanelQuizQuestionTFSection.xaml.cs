/*
 * Code-behind for a user control whose content comes entirely from its XAML; the constructor only
 * loads that markup.
 */
using System.Windows.Controls;
using WPFProperties = WPFPropertiesPanel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelQuizQuestionTFSection : UserControl
    {
        public PropertiesPanelQuizQuestionTFSection()
        {
            InitializeComponent();
        }
    }
}
