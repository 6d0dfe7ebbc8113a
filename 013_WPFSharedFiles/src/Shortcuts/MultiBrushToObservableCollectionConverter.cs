/*
 * XAML markup extension whose ProvideValue returns a new Brush-typed multi-value converter, so
 * each use in markup gets its own converter instance.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace WPFSharedFiles.Shortcuts;

[MarkupExtensionReturnType(typeof(MultiObjectToObservableCollectionConverter<Brush>))]
public class MultiBrushToObservableCollectionConverter : MarkupExtension
{
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return new MultiObjectToObservableCollectionConverter<Brush>();
    }
}
