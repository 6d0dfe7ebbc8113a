/*
 * Registers an attached property that lets any UIElement carry a list of AssetViewModel items,
 * with typed static helpers to set and read it.
 */
using WPFCommonFiles.Library;
using System.Collections.Generic;
using System.Windows;
using NeverTranslateNS;
using WPFCamtasia.ViewModel;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Library
{
    public static class LibraryProperty
    {
        /// <summary>
        /// The default value is null, so GetLibraries returns null for any element where
        /// SetLibraries was never called.
        /// </summary>
        public static readonly DependencyProperty LibrariesProperty =
            DependencyProperty.RegisterAttached("Libraries".NeverTranslate(),
            typeof(List<AssetViewModel>), typeof(LibraryProperty), new PropertyMetadata(null));

        public static void SetLibraries(UIElement element, List<AssetViewModel> value)
        {
            element.SetValue(LibrariesProperty, value);
        }

        public static List<AssetViewModel> GetLibraries(UIElement element)
        {
            // The registered property type limits stored values to List<AssetViewModel>, so this
            // cast matches what can be stored.
            return (List<AssetViewModel>)element.GetValue(LibrariesProperty);
        }
    }
}
