namespace WPFPropertiesPanel.QuickProperties
{
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// Interaction logic for QuickPropertyEditorContent.xaml
    /// </summary>
    public partial class QuickPropertyEditorContent 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertyEditorContent"/> class.
        /// </summary>
        /// <param name="quickPropertyEditorViewModel">The quick property editor view model.</param>
        public QuickPropertyEditorContent(QuickPropertyEditorViewModel quickPropertyEditorViewModel)
        {
            // DataContext is set after InitializeComponent, so bindings resolve once, against the
            // supplied editor view model.
            InitializeComponent();
            // The template selector finds this view model through the window's DataContext, so the
            // dialog must inherit it.
            DataContext = quickPropertyEditorViewModel;
        }
    }
}
