using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.CursorPath
{
    /// <summary>
    /// Represents a segment in the path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class CursorPathSegment : UserControl
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="CursorPathSegment"/> class.
        /// </summary>
        public CursorPathSegment()
        {
            // Loads and connects the elements declared in the paired XAML markup; named elements
            // stay null until this call runs.
            InitializeComponent();
        }
    }
}
