/*
 * Scrolls the asset list back to the top whenever its current item is about to change. On load it
 * looks up a scroll viewer inside the list view's template. Only if that lookup succeeds does it
 * subscribe weakly to the items' CurrentChanging event, and on unload it removes that
 * subscription.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using NeverTranslateNS;

namespace WPFCamtasia.AssetService
{
    /// <summary>
    /// Interaction logic for AssetServiceContainer.xaml
    /// </summary>
    public partial class AssetServiceContainer : UserControl
    {
        #region Private Fields
        private ScrollViewer _scrollViewer;
        #endregion
        public AssetServiceContainer()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, System.EventArgs e)
        {
            ControlTemplate template = AssetContainerListView.Template;
            _scrollViewer = (ScrollViewer)template.FindName(NeverTranslateClass.NeverTranslate("AssetScrollViewer"), AssetContainerListView);
            // Without a scroll viewer no handler is attached, so OnCurrentItemChanging never runs
            // with a null field.
            if (_scrollViewer == null)
            {
                return;
            }
            WeakEventManager<ItemCollection, CurrentChangingEventArgs>.AddHandler(AssetContainerListView.Items,
                "CurrentChanging", OnCurrentItemChanging);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            WeakEventManager<ItemCollection, CurrentChangingEventArgs>.RemoveHandler(AssetContainerListView.Items,
                "CurrentChanging", OnCurrentItemChanging);
        }

        private void OnCurrentItemChanging(object sender, CurrentChangingEventArgs e)
        {
            _scrollViewer.ScrollToTop();
        }
    }
}
