/*
 * Code-behind for the PropertiesPanelQuizQuestionTFSection Grid. Its constructor only loads the
 * layout defined in XAML through InitializeComponent and adds no logic of its own.
 */
using InteropDependencies.PropertiesPanel;
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.Quiz
{
    /// <summary>
    /// Interaction logic for PropertiesPanelQuizQuestionTFSection.xaml
    /// </summary>
    public partial class PropertiesPanelQuizQuestionTFSection : Grid
    {
		#region Constructors

        public PropertiesPanelQuizQuestionTFSection()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
