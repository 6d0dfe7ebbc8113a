/*
 * Drives an asset search panel: the search term, the category selection and the price filter each
 * build a Filter and start a fresh search whose results replace Assets, while a continuation
 * command appends the next page. SearchAsync is the single path to the service; it records the
 * filter it was given in _lastSearchFilter and any non-null result in _lastSearchResult, and sets
 * SearchResultState. RetrySearch and the price and category setters reuse _lastSearchFilter, and
 * paging reads its token from _lastSearchResult. Initialize must be called to load the first page,
 * and CleanUp hands off to the preview window manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.Preview;
using InteropDependencies.ExternalWebAccess;
using WPFElementsRes.Properties;
using WPFSharedFiles.Extensions;
using IListExtension = WPFSharedFiles.Extensions.IListExtension;

namespace WPFCommonFiles.AssetService
{
    public class AssetServiceViewModel : BindableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAssetService _assetService;
        private readonly IStreamingPreviewWindowManager _streamingPreviewWindowManager;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private readonly IUrlLauncherGate _urlLauncherGate;
        public IAssetServiceImporter AssetServiceImporter { get; }

        public ObservableCollection<AssetViewModel> Assets { get; } = new();
        private string _searchTerm = string.Empty;
        /// <summary>
        /// Filter of the most recent SearchAsync call, continuation pages included; seeded in the
        /// constructor so retry and the with-copies in the setters have a base.
        /// </summary>
        private Filter _lastSearchFilter;
        /// <summary>
        /// Replaced only by non-null results, so after the service returns null it still holds the
        /// previous page's token.
        /// </summary>
        private SearchResult _lastSearchResult;
        /// <summary>
        /// Set while one continuation page is loading, so a second request in that window returns
        /// at once.
        /// </summary>
        private bool _continuationSearchInProgress;

        /// <summary>
        /// Starts as every category, while the first search from Initialize uses
        /// FilterDefines.DefaultCategories.
        /// </summary>
        private string[] _currentCategories = FilterDefines.AllCategories;

        public AssetServiceViewModel(IEventAggregator eventAggregator, IAssetService assetService,
            IAssetServiceImporter assetServiceImporter, IStreamingPreviewWindowManager streamingPreviewWindowManager,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker
            , IUrlLauncherGate urlLauncherGate)
        {
            // Each dependency is required; a null argument throws before any command is created.
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _assetService = assetService ?? throw new ArgumentNullException(nameof(assetService));
            AssetServiceImporter =
                assetServiceImporter ?? throw new ArgumentNullException(nameof(assetServiceImporter));
            _streamingPreviewWindowManager = streamingPreviewWindowManager ??
                                             throw new ArgumentNullException(nameof(streamingPreviewWindowManager));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ??
                                                 throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _urlLauncherGate = urlLauncherGate ??
                                 throw new ArgumentNullException(nameof(urlLauncherGate));
            
            ClearSearchCommand = new DelegateCommand(ClearSearch);
            AddToTimelineCommand = new DelegateCommand<AssetViewModel>(
                    avm => this.AssetServiceImporter.ImportAssetAsync(avm));
            DoContinuationSearchCommand = new DelegateCommand(DoContinuationSearch);
            SetCategoriesCommand = new DelegateCommand<string[]>(SetCategories);
            RetrySearchCommand = new DelegateCommand(RetrySearch);
            VisitSupportCommand = new DelegateCommand(VisitSupport);
            // Seeding the last filter here lets RetrySearch, PriceFilter and CurrentCategories
            // work before any search has finished.
            _lastSearchFilter = DefaultSearchFilter;
        }

        /// <summary>
        /// A new Filter on each read, with one empty keyword and the current PriceFilter, so it
        /// reflects the price setting at the moment it is read.
        /// </summary>
        private Filter DefaultSearchFilter =>
            new Filter
            {
                Keywords = new[] { string.Empty },
                Categories = WPFCommonFiles.AssetService.FilterDefines.DefaultCategories,
                PriceFilter = PriceFilter,
            };

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                // SetProperty returns false for an unchanged string, so setting the same term
                // again neither logs analytics nor searches.
                if (SetProperty(ref _searchTerm, value))
                {
                    // More than one selected category is reported as an advanced search; a single
                    // category such as PhotoCategory reports Default.
                    _assetServiceAnalyticsEventTracker.ExecutedAssetSearch(
                        CurrentCategories.Length > 1
                            ? AssetServiceViewContext.AdvancedSearch
                            : AssetServiceViewContext.Default);
                    // A typed term builds a fresh filter rather than copying the last one, so no
                    // continuation token is carried over and paging restarts.
                    Filter searchFilter = new Filter
                    {
                        Keywords = new[] {SearchTerm},
                        Categories = CurrentCategories,
                        PriceFilter = PriceFilter
                    };

                    DoNewSearch(searchFilter);
                }
            }
        }

        private SearchResultStates _searchResultState;

        public SearchResultStates SearchResultState
        {
            get => _searchResultState;
            private set => SetProperty(ref _searchResultState, value);
        }

        public void Initialize()
        {
            DoNewSearch(DefaultSearchFilter);
        }

        public void CleanUp()
        {
            _streamingPreviewWindowManager.CleanUp();
        }

        /// <summary>
        /// Records the filter before awaiting, so a retry reuses it even when the service returns
        /// null; null means CannotReachService and leaves _lastSearchResult untouched.
        /// </summary>
        private async Task<IEnumerable<AssetViewModel>> SearchAsync(Filter filter)
        {
            _lastSearchFilter = filter;
            SearchResult searchResult = await _assetService.SearchAssetsAsync(filter);
            IEnumerable<AssetViewModel> assetViewmodels = Enumerable.Empty<AssetViewModel>();

            if (searchResult == null)
            {
                SearchResultState = SearchResultStates.CannotReachService;
            }
            else
            {
                _lastSearchResult = searchResult;
                // Maps each returned asset to a view model sharing this instance's preview manager
                // and analytics tracker.
                assetViewmodels = searchResult.Data.Select(a =>
                    new AssetViewModel(a, _streamingPreviewWindowManager, _assetServiceAnalyticsEventTracker));
                // An empty Data list gives NoResults, a state distinct from the unreachable one.
                SearchResultState = assetViewmodels.Any() ? SearchResultStates.SearchResultsFound : SearchResultStates.NoResults;
            }

            return assetViewmodels;
        }

        /// <summary>
        /// Clears the list only after the await, so old results stay visible until new ones arrive;
        /// being async void, callers cannot await it.
        /// </summary>
        private async void DoNewSearch(Filter searchFilter)
        {
            var assetViewModels = await SearchAsync(searchFilter);
            Assets.Clear();
            IListExtension.AddRange(Assets, assetViewModels);
        }

        private void RetrySearch()
        {
            // Repeats the last recorded filter, which after a continuation page still carries that
            // page's token.
            DoNewSearch(_lastSearchFilter);
        }

        private void VisitSupport()
        {
            _urlLauncherGate.LaunchSupport();
        }

        /// <summary>
        /// Appends the next page; nothing happens without a previous result that has a token and
        /// reports more data, and new items are added to, not swapped for, the current list.
        /// </summary>
        private async void DoContinuationSearch()
        {
            if (_continuationSearchInProgress)
            {
                return;
            }

            if (_lastSearchResult == null || string.IsNullOrEmpty(_lastSearchResult.ContinuationToken) || !_lastSearchResult.IsMoreDataAvailable)
            {
                return;
            }
            _continuationSearchInProgress = true;

            // Copies keywords, categories and price from the last filter and adds the token the
            // service handed back.
            var continuationSearchFilter = new Filter
            {
                Keywords = _lastSearchFilter.Keywords,
                Categories = _lastSearchFilter.Categories,
                PriceFilter = _lastSearchFilter.PriceFilter,
                ContinuationToken = _lastSearchResult.ContinuationToken
            };

            var assetViewModels = await SearchAsync(continuationSearchFilter);
            IListExtension.AddRange(Assets, assetViewModels);

            _continuationSearchInProgress = false;
        }

        private void ClearSearch()
        {
            // Goes through the SearchTerm setter, so clearing a non-empty term starts a new search
            // with an empty keyword.
            SearchTerm = string.Empty;
        }

        private void SetCategories(string[] categories)
        {
            // Goes through the setter, so a change re-runs the search and refreshes the category
            // flags.
            CurrentCategories = categories;
        }

        public System.Windows.Input.ICommand ClearSearchCommand { get; }
        public System.Windows.Input.ICommand AddToTimelineCommand { get; }

        public System.Windows.Input.ICommand DoContinuationSearchCommand { get; }
        public System.Windows.Input.ICommand SetCategoriesCommand { get; }
        public System.Windows.Input.ICommand RetrySearchCommand { get; }
        public System.Windows.Input.ICommand VisitSupportCommand { get; }

        public string[] AllCategories => WPFCommonFiles.AssetService.FilterDefines.AllCategories;

        /// <summary>
        /// Each category property returns a new one-element array per read; these are the values
        /// the Is*Category flags compare against.
        /// </summary>
        public string[] TitleCategory => new[] { "Title" };

        public string[] MotionGraphicCategory => new[] { "MotionGraphic" };

        public string[] AnimationCategory => new[] { "Animation" };

        public string[] EffectCategory => new[] { "Effect" };

        public string[] FootageCategory => new[] { "Footage" };

        public string[] MotionBackgroundCategory => new[] { "MotionBackground" };

        public string[] PhotoCategory => new[] { "Photo" };

        public string[] MusicCategory => new[] { "Music" };

        public string[] SoundEffectCategory => new[] { "SoundEffect" };

        /// <summary>
        /// SequenceEqual is order-sensitive: a selection listing the same categories as
        /// AllCategories in another order reads false.
        /// </summary>
        public bool IsAllCategories => CurrentCategories.SequenceEqual(AllCategories);

        public bool IsTitleCategory => CurrentCategories.SequenceEqual(TitleCategory);

        public bool IsMotionGraphicCategory => CurrentCategories.SequenceEqual(MotionGraphicCategory);

        public bool IsAnimationCategory => CurrentCategories.SequenceEqual(AnimationCategory);

        public bool IsEffectCategory => CurrentCategories.SequenceEqual(EffectCategory);

        public bool IsFootageCategory => CurrentCategories.SequenceEqual(FootageCategory);

        public bool IsMotionBackgroundCategory => CurrentCategories.SequenceEqual(MotionBackgroundCategory);

        public bool IsPhotoCategory => CurrentCategories.SequenceEqual(PhotoCategory);

        public bool IsMusicCategory => CurrentCategories.SequenceEqual(MusicCategory);

        public bool IsSoundEffectCategory => CurrentCategories.SequenceEqual(SoundEffectCategory);

        private PriceFilter _priceFilter;

        public PriceFilter PriceFilter
        {
            get => _priceFilter;
            set
            {
                // Copies the last filter with the new price and a cleared token, so the new search
                // starts from the first page.
                if (SetProperty(ref _priceFilter, value))
                {
                    // Make a copy of the last search filter using the new PriceFilter and do the search again
                    DoNewSearch(_lastSearchFilter with { PriceFilter = PriceFilter, ContinuationToken = string.Empty });
                }
            }
        }

        public string SearchToolTip => Resources.IDS_AssetService_Magnifier_ToolTip;
        /// <summary>
        /// True maps to Free and false to All; the PriceFilter setter starts the search, analytics
        /// fire whenever true is set, and this property raises its own change because that setter
        /// does not.
        /// </summary>
        public bool IsFreeAssetsOnly
        {
            get => PriceFilter == PriceFilter.Free;
            set
            {
                PriceFilter = value ? PriceFilter.Free : PriceFilter.All;
                if (PriceFilter == PriceFilter.Free)
                {
                    _assetServiceAnalyticsEventTracker.ChangedToFreeAssets();
                }
                RaisePropertyChanged(nameof(IsFreeAssetsOnly));
            }
        }

        public string[] CurrentCategories
        {
            get => _currentCategories;
            set
            {
                // Arrays compare by reference here, so a fresh array with equal contents, such as
                // each TitleCategory read, still counts as a change and triggers a search.
                if (SetProperty(ref _currentCategories, value))
                {
                    // Make a copy of the last search filter using the new categories and do the search again
                    DoNewSearch(_lastSearchFilter with { Categories = CurrentCategories, ContinuationToken = string.Empty });
                    // The Is*Category flags derive from CurrentCategories, so each one is raised
                    // by hand for bound views to update.
                    RaisePropertyChanged(nameof(IsAllCategories));
                    RaisePropertyChanged(nameof(IsTitleCategory));
                    RaisePropertyChanged(nameof(IsMotionGraphicCategory));
                    RaisePropertyChanged(nameof(IsAnimationCategory));
                    RaisePropertyChanged(nameof(IsEffectCategory));
                    RaisePropertyChanged(nameof(IsFootageCategory));
                    RaisePropertyChanged(nameof(IsMotionBackgroundCategory));
                    RaisePropertyChanged(nameof(IsPhotoCategory));
                    RaisePropertyChanged(nameof(IsMusicCategory));
                    RaisePropertyChanged(nameof(IsSoundEffectCategory));
                }
            }
        }

        /// <summary>
        /// Fills the header resource's placeholder with a fixed product name.
        /// </summary>
        public string AssetServiceHeader => string.Format(Resources.IDS_Asset_Service_Header, "Camtasia");
    }
}
