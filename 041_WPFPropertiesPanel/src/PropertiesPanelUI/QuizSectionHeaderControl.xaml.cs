/*
 * Extends the shared section header control with one bindable ICommand property. Storing the
 * command as a dependency property lets markup bind it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonViewModel;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    /// <summary>
    /// Interaction logic for QuizSectionHeaderControl.xaml
    /// </summary>
    public partial class QuizSectionHeaderControl : BaseSectionHeaderControl
    {
        #region Dependency Properities

        /// <summary>
        /// The default value is null, so without a binding or assignment the header carries no
        /// command.
        /// </summary>
        public static readonly DependencyProperty PreviewButtonCommandProperty = DependencyProperty.Register("PreviewButtonCommand", typeof(ICommand), typeof(QuizSectionHeaderControl), new PropertyMetadata(null));

        #endregion

        #region Public Properties

        public ICommand PreviewButtonCommand
        {
            get { return (ICommand)GetValue(PreviewButtonCommandProperty); }
            set { SetValue(PreviewButtonCommandProperty, value); }
        }
        #endregion

        #region Constructor

        public QuizSectionHeaderControl():base()
        {
            // The base constructor runs first and the markup is loaded next, so named header
            // elements exist only after this call.
            InitializeComponent();
        }
        #endregion
    }
}
