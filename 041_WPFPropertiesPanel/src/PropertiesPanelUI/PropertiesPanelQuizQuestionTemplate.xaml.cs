/*
 * Code-behind for a quiz question template control; its constructor only loads the markup-defined
 * content.
 */
using System.Windows.Controls;
using WPFElementsRes;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelQuizQuestionTemplate : UserControl
    {
        public PropertiesPanelQuizQuestionTemplate()
        {
            InitializeComponent();
        }
    }
}
