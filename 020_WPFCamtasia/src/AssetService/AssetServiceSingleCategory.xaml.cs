using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.UI;

namespace WPFCamtasia.AssetService
{
    public partial class AssetServiceSingleCategory
    {
        /// <summary>
        /// Cached from the ListView template on the first layout pass that finds it; null until
        /// then, so OnCurrentItemChanging relies on that pass having run before any current-item
        /// change.
        /// </summary>
        ScrollViewer _scrollViewer;

        public AssetServiceSingleCategory()
        {
            InitializeComponent();

            // Handlers that touch the ListView are attached in OnLoaded rather than here, but
            // OnLoaded runs on every load and nothing detaches them, so each reload adds another
            // copy.
            Loaded += OnLoaded;
            LayoutUpdated += OnLayoutUpdated;
            Unloaded += OnUnloaded;
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            MouseUp += OnMouseUp;
            IsVisibleChanged += OnIsVisibleChanged;
            AssetContainerListView.SelectionChanged += OnSelectionChanged; //Bah mixed with 'restoring focus'
            AssetContainerListView.GotKeyboardFocus += OnGotKeyboardFocus; //Bah mixed with 'restoring focus'
        }

        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool) e.NewValue)
            {
                EnsureSelection();
            }
        }

        void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            int selectedIndex = AssetContainerListView.SelectedIndex;
            if ( selectedIndex == -1 )
            {
                return;
            }

            // ContainerFromIndex returns null when the selected item is virtualized out of view,
            // and the extension method is then called on null.
            Border assetBorder = AssetContainerListView.ItemContainerGenerator.ContainerFromIndex(selectedIndex).FindChildInVisualTree<Border>(child => (child as Border)?.Name == "ItemLayoutRoot".NeverTranslate());
            if ( assetBorder == null )
            {
                return;
            }

            //If the user MouseUp's outside the item, then clear the selection. Item will return to the default state.
            if ( !assetBorder.IsMouseOver )
            {
                // Clearing the selection here raises SelectionChanged, but FocusBorder returns
                // early for -1, so focus is not moved.
                AssetContainerListView.SelectedIndex = -1;
            }
        }

        void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            EnsureSelection();
        }

        void EnsureSelection()
        {
            // Runs on becoming visible and on keyboard focus, so keyboard users always land on an
            // item; an empty list stays unselected.
            if ( !AssetContainerListView.Items.IsEmpty && AssetContainerListView.SelectedIndex == -1 )
            {
                //Select the first item. Border.IsSelected DataTriggers will pick this up.
                AssetContainerListView.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Keeps keyboard focus on the selected item's Border so arrow keys and focus visuals
        /// follow the selection.
        /// </summary>
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FocusBorder();
        }

        void FocusBorder()
        {
            int selectedIndex = AssetContainerListView.SelectedIndex;
            if ( selectedIndex == -1 )
            {
                return;
            }
            DependencyObject assetItemContainer = AssetContainerListView.ItemContainerGenerator.ContainerFromIndex(selectedIndex);
            // A null container means the item is not realized (virtualized or off screen);
            // scrolling it into view realizes it so the lookup can be retried.
            if ( assetItemContainer == null )
            {
                AssetContainerListView.UpdateLayout(); //This won't improve drag outside of the viewport case
                AssetContainerListView.ScrollIntoView(AssetContainerListView.Items[selectedIndex]);
                assetItemContainer = AssetContainerListView.ItemContainerGenerator.ContainerFromIndex(selectedIndex); //Drag outside of viewport works now
            }
            // Can still be null after the retry, e.g. before the list has been laid out; focus is
            // then left unchanged.
            if (assetItemContainer != null)
            {
                Border assetBorder = assetItemContainer.FindChildInVisualTree<Border>(child => (child as Border)?.Name == "ItemLayoutRoot".NeverTranslate());
                if ( assetBorder != null )
                {
                    // By calling this through the dispatcher, the "restore focus" functionality just works for the case of the either MouseDownDrag at the last possible pixel in the viewport, or, MouseUpDrag at the last possible pixel, or one pixel beyond. Three cases, so far...
                    assetBorder.Dispatcher.BeginInvoke(new Action(()=> FocusController.FocusElement(assetBorder)));
                }
            }
        }

        /// <summary>
        /// The template's ScrollViewer is not available until the template is applied, so the
        /// lookup is repeated on each layout pass until it succeeds, and the handler then detaches
        /// itself to stop running on every layout.
        /// </summary>
        void OnLayoutUpdated(object sender, EventArgs e)
        {
            ControlTemplate controlTemplate = AssetContainerListView.Template;
            _scrollViewer = (ScrollViewer) controlTemplate.FindName("AssetScrollViewer".NeverTranslate(), AssetContainerListView);
            if ( _scrollViewer == null )
            {
                return;
            }

            // A weak subscription keeps the item collection from holding this control alive.
            WeakEventManager<ItemCollection, System.ComponentModel.CurrentChangingEventArgs>.AddHandler(AssetContainerListView.Items, "CurrentChanging", OnCurrentItemChanging);

            LayoutUpdated -= OnLayoutUpdated;
        }

        /// <summary>
        /// Only the CurrentChanging subscription is removed here; the handlers added in OnLoaded
        /// stay attached.
        /// </summary>
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            WeakEventManager<ItemCollection, System.ComponentModel.CurrentChangingEventArgs>.RemoveHandler(AssetContainerListView.Items, "CurrentChanging", OnCurrentItemChanging);
        }

        /// <summary>
        /// Any change of the current item, e.g. a new item source, scrolls the list back to the
        /// top.
        /// </summary>
        void OnCurrentItemChanging(object sender, System.ComponentModel.CurrentChangingEventArgs e)
        {
            _scrollViewer.ScrollToTop();
        }
    }
}
