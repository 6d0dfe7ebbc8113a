/*
 * View model behind a "see all" action for a single asset category. When its command runs, it
 * reports the click to analytics with the category's identifier. It then publishes the category's
 * view model on the ShowAssetCategoryEventArgs event, and every subscriber receives that same
 * instance.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using WPFCommonFiles.Analytics;

namespace WPFCommonFiles.AssetService;

public class ShowAllAssetsViewModel : BaseAssetViewModel
{
    private readonly IEventAggregator _eventAggregator;
    private readonly AssetCategoryViewModel _assetCategoryViewModel;
    private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;

    public ShowAllAssetsViewModel(IEventAggregator eventAggregator, AssetCategoryViewModel assetCategoryViewModel, IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _assetCategoryViewModel = assetCategoryViewModel ?? throw new ArgumentNullException(nameof(assetCategoryViewModel));
        _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
        // DelegateCommand is created without a CanExecute delegate, so the command can always run.
        SeeAllCommand = new DelegateCommand(SeeAll);
    }

    private void SeeAll()
    {
        // Analytics are recorded before the publish, so the click is logged even if a subscriber
        // throws.
        _assetServiceAnalyticsEventTracker.ClickedSeeAll(_assetCategoryViewModel.CategoryIdentifier);
        _eventAggregator.GetEvent<ShowAssetCategoryEventArgs>()
            .Publish(_assetCategoryViewModel);
    }
    public ICommand SeeAllCommand { get; }
}
