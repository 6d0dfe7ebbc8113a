/*
 * Code-behind for the quizzes panel control; its constructor only loads the content and bindings
 * defined in markup.
 */
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Windows.Controls;
using WPFCommonViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public partial class PropertiesPanelQuizzes : UserControl
    {
        public PropertiesPanelQuizzes()
        {
            InitializeComponent();
        }
    }
}
