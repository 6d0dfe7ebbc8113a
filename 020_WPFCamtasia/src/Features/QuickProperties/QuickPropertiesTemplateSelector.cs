/*
 * Chooses a data template for each quick-property item by its view-model type: text, callout,
 * visual or audio. The four templates are assigned from outside, and any other item falls back to
 * the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.Features.QuickProperties
{
    public class QuickPropertiesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextPropertyTemplate { get; set; }
        public DataTemplate CalloutPropertyTemplate { get; set; }
        public DataTemplate VisualPropertyTemplate { get; set; }
        public DataTemplate AudioPropertyTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The checks run in this order and the first match wins, so a type matching two of
            // them gets the earlier template.
            if (item is QuickPropertiesTextViewModel)
            {
                return TextPropertyTemplate;
            }
            if (item is QuickPropertiesCalloutViewModel)
            {
                return CalloutPropertyTemplate;
            }
            if (item is QuickPropertiesVisualViewModel)
            {
                return VisualPropertyTemplate;
            }
            if (item is QuickPropertiesAudioViewModel)
            {
                return AudioPropertyTemplate;
            }

            // Used for items that are none of the four quick-property view models, and for a null
            // item.
            return base.SelectTemplate(item, container);
        }
    }
}
