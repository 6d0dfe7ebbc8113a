/*
 * XAML markup extension that yields a Brush-typed multi-value converter. Each ProvideValue call
 * creates a new converter instance.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace WPFCamtasia.Shortcuts
{
    [MarkupExtensionReturnType(typeof(MultiObjectToObservableCollectionConverter<Brush>))]
    public class MultiBrushToObservableCollectionConverter : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new MultiObjectToObservableCollectionConverter<Brush>();
        }
    }
}
