/*
 * Chooses a data template for a bridge item by its kind and size. Layout and look view models get
 * the vertical template for portrait, the square template for square, and the wide template for
 * any other size, including Normal. Every other item, including null, gets the normal template. A
 * template property left unset makes SelectTemplate return null.
 */
using InteropDependencies.Bridge;
using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Bridge
{
    public class BridgeItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WideSizeDataTemplate { get; set; }
        public DataTemplate VerticalSizeDataTemplate { get; set; }
        public DataTemplate SquareSizeDataTemplate { get; set; }
        public DataTemplate NormalSizeDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is BridgeLayoutViewModel layout)
            {
                switch (layout.Size)
                {
                    case BridgeSize.PortraitLarge:
                        return VerticalSizeDataTemplate;
                    case BridgeSize.SquareLarge:
                        return SquareSizeDataTemplate;
                    default:
                        return WideSizeDataTemplate;
                }
            }

            if (item is BridgeLookViewModel look)
            {
                switch (look.Size)
                {
                    case BridgeSize.PortraitLarge:
                        return VerticalSizeDataTemplate;
                    case BridgeSize.SquareLarge:
                        return SquareSizeDataTemplate;
                    default:
                        return WideSizeDataTemplate;
                }
            }

            return NormalSizeDataTemplate;
        }
    }
}
