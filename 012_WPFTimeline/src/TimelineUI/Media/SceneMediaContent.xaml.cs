/*
 * Grid whose children and layout come entirely from its paired markup, with no behaviour added in
 * code.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    /// <summary>
    /// Interaction logic for SceneMediaContent.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SceneMediaContent : Grid
    {
        public SceneMediaContent( ) : base()
        {
            // Loads the paired markup, which creates the child elements; without it the grid stays
            // empty.
            this.InitializeComponent( );
        }
    }
}
