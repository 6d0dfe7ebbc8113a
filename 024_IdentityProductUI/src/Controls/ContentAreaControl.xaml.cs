/*
 * Code-behind for a user control whose markup is loaded by InitializeComponent. It adds one
 * bindable LinkColorOverride brush, backed by a registered dependency property.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// This thing renders the content area with word wrapped body text and a single line headline
    /// </summary>
    /// <seealso cref="UserControl" />
    [DebuggerDisplay("Name: {Name}")]
    public partial class ContentAreaControl
    {
        /// <summary>
        /// The default is null, so no override brush exists until one is set or bound.
        /// </summary>
        public static readonly DependencyProperty LinkColorOverrideProperty =
                                                DependencyProperty.Register(nameof(LinkColorOverride), typeof(Brush),
                                                                            typeof(ContentAreaControl),
                                                                            new PropertyMetadata(null));

        public ContentAreaControl()
        {            
            InitializeComponent();
        }


        /// <summary>
        /// This is the CLR wrapper. WPF bindings write the dependency property directly, so logic
        /// added to this setter would be skipped for bound values.
        /// </summary>
        public Brush LinkColorOverride
        {
            get => (Brush)GetValue(LinkColorOverrideProperty);
            set => SetValue(LinkColorOverrideProperty, value);
        }
    }
}
