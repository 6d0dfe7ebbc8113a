/*
 * XAML markup extension that yields a string-typed multi-value converter. Each call creates a new
 * instance.
 */
using System;
using System.Windows.Markup;

namespace WPFCamtasia.Shortcuts
{
    [MarkupExtensionReturnType(typeof(MultiObjectToObservableCollectionConverter<string>))]
    public class MultiStringToObservableCollectionConverter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new MultiObjectToObservableCollectionConverter<string>();
        }
    }
}
