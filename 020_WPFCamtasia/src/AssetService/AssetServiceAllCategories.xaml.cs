/*
 * Scrolls the category list back to the top whenever its current item is about to change. The
 * ScrollViewer is part of the ItemsControl's template, so it is looked up on each layout pass
 * until it exists. Then a weak CurrentChanging handler is attached and the layout hook is removed.
 * Unloading detaches the handler.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AssetService;

public partial class AssetServiceAllCategories : UserControl
{
    private ScrollViewer _scrollViewer;
    public AssetServiceAllCategories()
    {
        InitializeComponent();
        LayoutUpdated += OnLayoutUpdated;
        Unloaded += OnUnloaded;
    }

    private void OnLayoutUpdated(object sender, EventArgs e)
    {
        ControlTemplate myItemsControlTemplate = AllAssetCategoriesItems.Template;
        _scrollViewer = (ScrollViewer)myItemsControlTemplate.FindName(
            "AssetScrollViewer".NeverTranslate(),
            AllAssetCategoriesItems);
        if (_scrollViewer == null)
        {
            return;    
        }
        
        // The weak event manager keeps the item collection from holding this control alive through
        // the handler.
        WeakEventManager<ItemCollection, CurrentChangingEventArgs>.AddHandler(AllAssetCategoriesItems.Items, nameof(AllAssetCategoriesItems.Items.CurrentChanging), OnCurrentItemChanging);
        LayoutUpdated -= OnLayoutUpdated; 
    }

    private void OnCurrentItemChanging(object sender, CurrentChangingEventArgs e)
    {
        _scrollViewer.ScrollToTop();
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        WeakEventManager<ItemCollection, CurrentChangingEventArgs>.RemoveHandler(AllAssetCategoriesItems.Items,
            nameof(AllAssetCategoriesItems.Items.CurrentChanging), OnCurrentItemChanging);
    }
}
