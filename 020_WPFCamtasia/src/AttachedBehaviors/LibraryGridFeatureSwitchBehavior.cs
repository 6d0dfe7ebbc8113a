/*
 * Fills a tab Grid with its content once it loads, choosing controls by the Grid's Name and by the
 * IsRemarkableLibraryEnabled flag of the IToolManager in its DataContext. A Grid with neither
 * expected name gets no handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCamtasia.Library;
using WPFCamtasia.ToolPanel;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;

namespace WPFCamtasia.AttachedBehaviors
{
    public class LibraryGridFeatureSwitchBehavior : Behavior<Grid>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject.Name == NeverTranslateClass.NeverTranslate("MediaBinTab"))
                AssociatedObject.Loaded += AssociatedObject_LoadedMediaBin;
            if (AssociatedObject.Name == NeverTranslateClass.NeverTranslate("LibraryTab"))
                AssociatedObject.Loaded += AssociatedObject_LoadedLibrary;
        }

        private void AssociatedObject_LoadedLibrary(object sender, RoutedEventArgs e)
        {
            var grid = AssociatedObject;
            // With the flag off, the library tab is left without added content.
            if ((AssociatedObject.DataContext as IToolManager).IsRemarkableLibraryEnabled)
            {
                var uc = new LibraryView();
                grid.Children.Add(uc);
            }

            // Unsubscribing makes this run only once, since Loaded can fire again when the Grid
            // re-enters the visual tree.
            AssociatedObject.Loaded -= AssociatedObject_LoadedLibrary;
        }

        private void AssociatedObject_LoadedMediaBin(object sender, RoutedEventArgs e)
        {
            var grid = AssociatedObject;
            // The media bin tab always gets exactly one control: MediaBinContainer when the flag
            // is on, ToolPanelLibraryMediaBin otherwise.
            if ((AssociatedObject.DataContext as IToolManager).IsRemarkableLibraryEnabled)
            {
                var userControl = new MediaBinContainer();
                grid.Children.Add(userControl);
            }
            else
            {
                var userControl = new ToolPanelLibraryMediaBin();
                grid.Children.Add(userControl);
            }
            AssociatedObject.Loaded -= AssociatedObject_LoadedMediaBin;
        }
    }
}
