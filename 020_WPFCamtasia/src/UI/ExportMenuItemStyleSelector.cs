/*
 * Gives AccessoryViewModel items the MenuItemStyle that is set on the selector.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Production;

namespace WPFCamtasia.UI
{
    public class ExportMenuItemStyleSelector : StyleSelector
    {
        public Style MenuItemStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is AccessoryViewModel)
            {
                return MenuItemStyle;
            }
            else
            {
                // Any other item gets whatever the base StyleSelector returns.
                return base.SelectStyle(item, container);
            }
        }
    }
}
