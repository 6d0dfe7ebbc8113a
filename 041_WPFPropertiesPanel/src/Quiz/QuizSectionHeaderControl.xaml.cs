using System.Windows.Input;
using WPFPropertiesPanel.PropertiesPanelUI;

namespace WPFPropertiesPanel.Quiz
{
    /// <summary>
    /// Interaction logic for QuizSectionHeaderControl.xaml
    /// </summary>
    public partial class QuizSectionHeaderControl : BaseSectionHeaderControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public QuizSectionHeaderControl()
        {
            // Loads the XAML. The header's content comes from BaseSectionHeaderControl.
            InitializeComponent();
        }

        #region Command Properties

        #region PreviewButtonCommand

        /// <summary>
        /// The command run by the preview button of the header
        /// </summary>
        public static readonly System.Windows.DependencyProperty PreviewButtonCommandProperty =
            System.Windows.DependencyProperty.Register(nameof(PreviewButtonCommand), typeof(ICommand),
                typeof(QuizSectionHeaderControl), new System.Windows.PropertyMetadata(null));

        /// <summary>
        /// The command run by the preview button of the header
        /// </summary>
        public ICommand PreviewButtonCommand
        {
            // Backed by the dependency property so it can be bound. It defaults to null, meaning
            // no command.
            get => (ICommand)GetValue(PreviewButtonCommandProperty);
            set => SetValue(PreviewButtonCommandProperty, value);
        }
        #endregion // PreviewButtonCommand

        #endregion // Command Properties

        #region TitleExtension

        /// <summary>
        /// extended header for the quiz control
        /// </summary>
        public static readonly System.Windows.DependencyProperty TitleExtensionProperty =
            System.Windows.DependencyProperty.Register(nameof(TitleExtension),
                typeof(bool), typeof(QuizSectionHeaderControl));

        /// <summary>
        /// extended header for the quiz control
        /// </summary>
        public bool TitleExtension
        {
            get => (bool)GetValue(TitleExtensionProperty);
            set => SetValue(TitleExtensionProperty, value);
        }
        #endregion TitleExtension
    }
}
