/*
 * Pairs a shape value with a localized label for the blur-region UI, and holds the code-behind for
 * the blur-region view, whose constructor only loads its XAML.
 */
using System.Windows.Controls;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.BlurRegion
{
    public class BlurRegionShape
    {
        public BlurRegionShape(Shapes shape)
        {
            Shape = shape;
        }

        public Shapes Shape { get; }
        public string DisplayName => ToDisplayName();

        /// <summary>
        /// Oval and Rectangle map to their resource strings, and any other shape value gives an
        /// empty string instead of throwing. The label is looked up again on each read of
        /// DisplayName.
        /// </summary>
        private string ToDisplayName()
        {
            return Shape switch
                   {
                           Shapes.Oval => Resources.IDS_BlurRegion_Shape_Oval,
                           Shapes.Rectangle => Resources.IDS_BlurRegion_Shape_Rectangle,
                           _ => string.Empty,
                   };
        }
    }
    /// <summary>
    /// Interaction logic for BlurRegionView.xaml
    /// </summary>
    public partial class BlurRegionView : UserControl
    {
        public BlurRegionView()
        {
            InitializeComponent();
        }
    }
}
