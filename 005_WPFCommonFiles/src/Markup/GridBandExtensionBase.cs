/*
 * Base for markup extensions that turn a named Grid row or column into its numeric index when XAML
 * is loaded. ProvideValue takes the target element's visual parent and, if that parent is a Grid,
 * lets the subclass look up the band. Any miss returns 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace WPFCommonFiles.Markup
{
    [MarkupExtensionReturnType(typeof(int))]
    public abstract class GridBandExtensionBase : MarkupExtension
    {
        protected abstract int GetBandIndex(Grid grid);

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each of these checks falls through to 0: no service provider, no target service, a
            // target that is not a DependencyObject, or a visual parent that is not a Grid.
            if (serviceProvider?.GetService(typeof(IProvideValueTarget)) is IProvideValueTarget provideValueTarget)
            {
                if (provideValueTarget.TargetObject is DependencyObject targetDependencyObject &&
                    VisualTreeHelper.GetParent(targetDependencyObject) is Grid parentGrid)
                {
                    return GetBandIndex(parentGrid);
                }
            }

            return 0;
        }
    }
}
