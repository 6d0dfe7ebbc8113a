/*
 * Wraps a Shapes value and maps it to a localized display name from the resources, looked up again
 * on every read of DisplayName.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.Mask
{
    public class MaskShape
    {
        public MaskShape(Shapes shape)
        {
            Shape = shape;
        }

        public Shapes Shape { get; }

        public string DisplayName => ToDisplayName();

        private string ToDisplayName()
        {
            switch (Shape)
            {
                case Shapes.Oval:
                    return Resources.IDS_Mask_Properties_Shape_Oval;
                case Shapes.Rectangle:
                    return Resources.IDS_Mask_Properties_Shape_Rectangle;
                // Any shape other than Oval or Rectangle gets an empty name.
                default:
                    return string.Empty;
            }
        }
    }
}
