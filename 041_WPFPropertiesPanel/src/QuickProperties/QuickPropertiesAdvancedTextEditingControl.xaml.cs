using System.Windows.Controls;
namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A UI that shows all of the properties that the Advanced TextEditingControl VM has (such as size, bold,
    /// italic, etc). Really, this is shared across any Text Entry.
    /// </summary>
    /// <seealso cref="UserControl" />
    public partial class QuickPropertiesAdvancedTextEditingControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesAdvancedTextEditingControl"/> class.
        /// </summary>
        public QuickPropertiesAdvancedTextEditingControl()
        {
            // The editing fields are bound in XAML to a text editing view model, so this
            // code-behind only loads it.
            InitializeComponent();
        }
    }
}
