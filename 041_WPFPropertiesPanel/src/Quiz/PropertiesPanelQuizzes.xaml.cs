/*
 * Code-behind for the PropertiesPanelQuizzes Grid, whose constructor does nothing beyond loading
 * its XAML content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.Quiz
{
    /// <summary>
    /// Interaction logic for PropertiesPanelQuizzes.xaml
    /// </summary>
    public partial class PropertiesPanelQuizzes : Grid
    {
		#region Constructors

        public PropertiesPanelQuizzes()
        {
            this.InitializeComponent();
        }
		
		#endregion
    }
}
