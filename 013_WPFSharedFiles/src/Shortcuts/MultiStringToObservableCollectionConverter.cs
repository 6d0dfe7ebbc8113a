/*
 * XAML markup extension whose ProvideValue returns a new string-typed multi-value converter on
 * each call.
 */
using System;
using System.Windows.Markup;

namespace WPFSharedFiles.Shortcuts;

[MarkupExtensionReturnType(typeof(MultiObjectToObservableCollectionConverter<string>))]
public class MultiStringToObservableCollectionConverter : MarkupExtension
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return new MultiObjectToObservableCollectionConverter<string>();
    }
}
