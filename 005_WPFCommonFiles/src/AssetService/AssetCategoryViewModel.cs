/*
 * View model for one asset category. It holds the search term, price filter and safe-search flag,
 * runs searches through the asset service for this category, wraps each result in an
 * AssetViewModel and pages through the results with scroll commands. Setting SearchTerm,
 * PriceFilter or IsSafeSearch starts DoNewSearchAsync, which bumps _searchGeneration so that
 * results from older searches are dropped. DoContinuationSearch appends the next page using the
 * last result's continuation token. _allAssets keeps every loaded result, and VisibleAssets is
 * rebuilt from it, either in full or trimmed by MakeVisibleAssets with an optional show-all tile.
 * SetupSearch fills the three search fields without starting a search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.Preview;
using WPFElementsRes.Properties;
using WPFSharedFiles.Extensions;
using AssetData = WPFCommonFiles.AssetService.Data.AssetData;

namespace WPFCommonFiles.AssetService
{
    public class AssetCategoryViewModel : BindableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAssetService _assetService;
        private readonly IStreamingPreviewWindowManager _streamingPreviewWindowManager;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private readonly SearchParametersData _searchParameters;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IAssetMediaThumbnailRetriever _assetMediaThumbnailRetriever;
        private readonly string _localizedCategoryName;
        private readonly string _categoryIdentifier;
        /// <summary>
        /// Stops overlapping page requests in DoContinuationSearch; it is cleared on every exit
        /// path after it is set.
        /// </summary>
        private bool _continuationSearchInProgress;
        /// <summary>
        /// Incremented only by DoNewSearchAsync. Async paths capture it before awaiting and drop
        /// their result if it has changed, so a slow earlier search cannot overwrite a newer one.
        /// </summary>
        private int _searchGeneration;
        /// <summary>
        /// Set only by SearchAsync when its generation still matches. Its ContinuationToken and
        /// IsMoreDataAvailable decide whether another page may be requested.
        /// </summary>
        private SearchResult _lastSearchResult;
        private PriceFilter _priceFilter;
        private SearchResultStates _searchResultState;
        private int _visibleIndex;
        private int _selectedIndex;
        private int _numWholeItemsDisplayable;
        private bool _isAnimatingScroll;

        public IAssetServiceImporter AssetServiceImporter { get; }

        public ObservableCollection<BaseAssetViewModel> VisibleAssets { get; } =
            new ObservableCollection<BaseAssetViewModel>();

        /// <summary>
        /// Every result loaded for the current search, in arrival order; VisibleAssets is rebuilt
        /// from this list.
        /// </summary>
        private List<BaseAssetViewModel> _allAssets = new List<BaseAssetViewModel>();

        public AssetCategoryViewModel(
            IEventAggregator eventAggregator,
            IAssetService assetService,
            IAssetServiceImporter assetServiceImporter,
            IStreamingPreviewWindowManager streamingPreviewWindowManager,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker,
            IUrlLauncherGate urlLauncherGate,
            IAssetMediaThumbnailRetriever assetMediaThumbnailRetriever,
            SearchParametersData searchParameters,
            string localizedCategoryName,
            string categoryIdentifier)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _assetService = assetService ?? throw new ArgumentNullException(nameof(assetService));
            AssetServiceImporter = assetServiceImporter ?? throw new ArgumentNullException(nameof(assetServiceImporter));
            _streamingPreviewWindowManager = streamingPreviewWindowManager ??
                                             throw new ArgumentNullException(nameof(streamingPreviewWindowManager));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ??
                                                 throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _assetMediaThumbnailRetriever = assetMediaThumbnailRetriever ?? throw new ArgumentNullException(nameof(assetMediaThumbnailRetriever));
            _searchParameters = searchParameters ?? throw new ArgumentNullException(nameof(searchParameters));
            _localizedCategoryName = localizedCategoryName ?? throw new ArgumentNullException(nameof(localizedCategoryName));
            _categoryIdentifier = categoryIdentifier ?? throw new ArgumentNullException(nameof(categoryIdentifier));

            AddToTimelineCommand = new DelegateCommand<AssetViewModel>(avm => AssetServiceImporter.ImportAssetAsync(avm));
            DoContinuationSearchCommand = new DelegateCommand(DoContinuationSearch);
            SeeAllCommand = new DelegateCommand(SeeAll);
            RetrySearchCommand = new DelegateCommand(RetrySearch);
            SearchAllCommand = new DelegateCommand(SearchAll);
            VisitSupportCommand = new DelegateCommand(VisitSupport);
            ContactUsCommand = new DelegateCommand(ContactUs);
            ScrollLeftCommand = new DelegateCommand(ScrollLeft, () => !IsAnimatingScroll);
            ScrollRightCommand = new DelegateCommand(ScrollRight, () => !IsAnimatingScroll);
        }

        /// <summary>
        /// A copy with the same services, search and loaded results; its own lists, so showing more
        /// of the copy's assets leaves the original's VisibleAssets as they are.
        /// </summary>
        public AssetCategoryViewModel(AssetCategoryViewModel other)
            : this(other._eventAggregator, other._assetService, other.AssetServiceImporter, other._streamingPreviewWindowManager,
                other._assetServiceAnalyticsEventTracker, other._urlLauncherGate, other._assetMediaThumbnailRetriever,
                other._searchParameters, other._localizedCategoryName, other._categoryIdentifier)
        {
            _allAssets = new List<BaseAssetViewModel>(other._allAssets);
            // Copying the last filter and result lets the copy page further and retry the same
            // search. The search term, price filter and safe-search flag are not copied;
            // SetupSearch can set them without searching.
            _lastSearchFilter = other._lastSearchFilter;
            _lastSearchResult = other._lastSearchResult;
            _searchResultState = other._searchResultState;
        }

        public string LocalizedCategoryName => _localizedCategoryName;

        public string CategoryIdentifier => _categoryIdentifier;

        public string AssetServiceHeader => LocalizedCategoryName;

        public string SearchLabel =>
            string.Format(Resources.IDS_Asset_Service_SearchBox_Category, LocalizedCategoryName);

        public PriceFilter PriceFilter
        {
            get => _priceFilter;
            set
            {
                if (SetProperty(ref _priceFilter, value))
                {
                    // _lastSearchFilter still holds the token of any page fetched by
                    // DoContinuationSearch. The token is cleared so the new price search starts
                    // from the first page rather than resuming mid-list.
                    var localFilter = _lastSearchFilter with {PriceFilter = PriceFilter, ContinuationToken = string.Empty};
                    DoNewSearchAsync(localFilter);
                }
            }
        }

        private bool _isSafeSearch = true;

        public bool IsSafeSearch
        {
            get => _isSafeSearch;
            set
            {
                if (SetProperty(ref _isSafeSearch, value))
                {
                    // Keeps keywords and all other fields of the last filter and changes only the
                    // safe-search flag.
                    var localSearch = _lastSearchFilter with {SafeSearch = _isSafeSearch};
                    DoNewSearchAsync(localSearch);
                }
            }
        }

        private string _searchTerm = string.Empty;

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                if (SetProperty(ref _searchTerm, value))
                {
                    // Builds a fresh filter from the term plus the current price and safe-search
                    // values. Categories are filled in by SearchAsync, so the search stays within
                    // this category.
                    var localSearch = new Filter {Keywords = new[] {_searchTerm}, PriceFilter = PriceFilter, SafeSearch = IsSafeSearch};
                    DoNewSearchAsync(localSearch);
                }
            }
        }

        public SearchResultStates SearchResultState
        {
            get => _searchResultState;
            private set => SetProperty(ref _searchResultState, value);
        }

        public int VisibleIndex
        {
            get => _visibleIndex;
            set
            {
                if (SetProperty(ref _visibleIndex, value))
                {
                    RaisePropertyChanged(nameof(ShowScrollLeftButton));
                    RaisePropertyChanged(nameof(ShowScrollRightButton));
                }
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetProperty(ref _selectedIndex, value);
        }

        /// <summary>
        /// The filter as last sent to the service, including this category's categories and
        /// subcategories. PriceFilter, IsSafeSearch, RetrySearch, SearchAll and continuation
        /// searches all reuse it.
        /// </summary>
        private Filter _lastSearchFilter = new();

        public int NumWholeItemsDisplayable
        {
            get => _numWholeItemsDisplayable;
            set
            {
                // The scroll buttons depend on this page size, so both visibility flags are
                // re-raised.
                if (SetProperty(ref _numWholeItemsDisplayable, value))
                {
                    RaisePropertyChanged(nameof(ShowScrollLeftButton));
                    RaisePropertyChanged(nameof(ShowScrollRightButton));
                }
            }
        }

        public bool IsAnimatingScroll
        {
            get => _isAnimatingScroll;
            set => SetProperty(ref _isAnimatingScroll, value);
        }
        
        private async void DoContinuationSearch()
        {
            if (_continuationSearchInProgress)
            {
                return;
            }
            
            // Returns when no search has finished yet, when there is no token, or when the service
            // reports no more data.
            if (_lastSearchResult is null || string.IsNullOrEmpty(_lastSearchResult?.ContinuationToken) ||
                !_lastSearchResult.IsMoreDataAvailable)
            {
                return;
            }

            _continuationSearchInProgress = true;

            // SubCategories are not copied here because SearchAsync re-adds them from
            // _searchParameters.
            var localSearchFilter = new Filter
            {
                Keywords = _lastSearchFilter.Keywords,
                Categories = _lastSearchFilter.Categories,
                PriceFilter = _lastSearchFilter.PriceFilter,
                SafeSearch = _lastSearchFilter.SafeSearch,
                ContinuationToken = _lastSearchResult.ContinuationToken
            };

            var generation = _searchGeneration;
            var (isSuccess, searchResults) = await SearchAsync(localSearchFilter);

            // A new search started during the await has already replaced _allAssets, so this page
            // is dropped. SearchAsync has also returned false in this case, and returning here
            // keeps CannotReachService from being set wrongly.
            if (generation != _searchGeneration)
            {
                _continuationSearchInProgress = false;
                return;
            }

            if (isSuccess)
            {
                // Appends to both lists so the view grows without resetting VisibleIndex or
                // SelectedIndex.
                _allAssets.AddRange(searchResults);
                VisibleAssets.AddRange(searchResults);
            }
            else
            {
                // Already-loaded assets remain; only the state flags the failure.
                SearchResultState = SearchResultStates.CannotReachService;
            }

            _continuationSearchInProgress = false;
        }

        /// <summary>
        /// Returns false with an empty list when the service returns null or a newer search has
        /// started. In either case _lastSearchResult is left unchanged.
        /// </summary>
        private async Task<(bool isSuccess, IEnumerable<AssetViewModel>)> SearchAsync(Filter filter)
        {
            var generation = _searchGeneration;
            // Categories and SubCategories are always overwritten from _searchParameters, whatever
            // the incoming filter held.
            _lastSearchFilter = filter with {Categories = _searchParameters.Categories.ToArray(), SubCategories = _searchParameters.SubCategories.ToArray()};
            var result = await _assetService.SearchAssetsAsync(_lastSearchFilter);

            var searchResults = new List<AssetViewModel>();

            if (result == null)
            {
                return (false, searchResults);
            }

            if (generation != _searchGeneration)
            {
                return (false, searchResults);
            }

            _lastSearchResult = result;

            searchResults = result.Data
                .Select((AssetData a) => new AssetViewModel(a, _streamingPreviewWindowManager, _assetServiceAnalyticsEventTracker))
                .ToList();

            foreach (AssetViewModel assetViewModel in searchResults)
            {
                // The thumbnail tasks are started and not awaited, so the results are returned
                // before any thumbnail arrives.
                assetViewModel.InitializeThumbnailAsync(_assetMediaThumbnailRetriever);
            }

            return (true, searchResults);
        }

        private void SeeAll()
        {
            _assetServiceAnalyticsEventTracker.ClickedSeeAll(_categoryIdentifier);
            // Publishes this instance itself as the payload.
            _eventAggregator.GetEvent<ShowAssetCategoryEventArgs>().Publish(this);
        }

        private void RetrySearch()
        {
            // Runs the last filter again as a new search, which replaces the loaded assets.
            DoNewSearchAsync(_lastSearchFilter);
        }

        private void SearchAll()
        {
            _eventAggregator.GetEvent<ShowAllCategoriesWithSearchEventArgs>().Publish(_lastSearchFilter);
        }

        private void VisitSupport()
        {
            _urlLauncherGate.LaunchSupport();
        }

        private void ContactUs()
        {
            _urlLauncherGate.LaunchAssetServiceContactUs();
        }

        /// <summary>
        /// Takes a new generation before awaiting. Example: search A gets generation 1 and search B
        /// gets 2. When A finishes afterwards, SearchAsync returns false, and this method sees 1 !=
        /// 2 and returns without touching state or lists.
        /// </summary>
        public async Task DoNewSearchAsync(Filter searchFilter)
        {
            var generation = ++_searchGeneration;
            SearchResultState = SearchResultStates.SearchInProgress;
            
            var (isSuccess, searchResults) = await SearchAsync(searchFilter);

            if (generation != _searchGeneration)
            {
                return;
            }

            if (isSuccess)
            {
                // A successful but empty search becomes NoResultsFound rather than
                // SearchIsSuccessful.
                SearchResultState = searchResults.Any() ? SearchResultStates.SearchIsSuccessful : SearchResultStates.NoResultsFound;
            }
            else
            {
                SearchResultState = SearchResultStates.CannotReachService;
            }

            // On failure searchResults is empty, so the lists end up cleared.
            _allAssets.Clear();
            _allAssets.AddRange(searchResults);
            VisibleAssets.Clear();
            VisibleIndex = 0;
            SelectedIndex = 0;

            VisibleAssets.AddRange(_allAssets);
            // VisibleIndex may already be 0 and raise nothing, yet VisibleAssets.Count has
            // changed, so the right-button flag is raised explicitly.
            RaisePropertyChanged(nameof(ShowScrollRightButton));
        }

        /// <summary>
        /// Shows only the first numberToShow of _allAssets, leaving _allAssets untouched. A count
        /// above the total shows everything; zero or less shows nothing.
        /// </summary>
        public void MakeVisibleAssets(int numberToShow)
        {
            VisibleAssets.Clear();
            VisibleIndex = 0;
            SelectedIndex = 0;

            VisibleAssets.AddRange(_allAssets.Take(numberToShow));
        }

        public void AddShowAllAsset()
        {
            // The show-all tile counts toward VisibleAssets.Count in the scroll calculations, and
            // AssetItemTemplateSelector gives it its own template.
            VisibleAssets.Add(new ShowAllAssetsViewModel(_eventAggregator, this, _assetServiceAnalyticsEventTracker));
        }

        /// <summary>
        /// Writes the backing fields directly and raises change notifications, so the property
        /// setters' searches do not run.
        /// </summary>
        public void SetupSearch(string searchTerm, PriceFilter priceFilter, bool isSafeSearch)
        {
            _searchTerm = searchTerm;
            RaisePropertyChanged(nameof(SearchTerm));
            _priceFilter = priceFilter;
            RaisePropertyChanged(nameof(PriceFilter));
            _isSafeSearch = isSafeSearch;
            RaisePropertyChanged(nameof(IsSafeSearch));
        }

        public bool ShowScrollLeftButton => VisibleIndex > 0; 
        
        /// <summary>
        /// Example: with 10 visible items and 4 displayable, the button shows while VisibleIndex
        /// &lt; 6.
        /// </summary>
        public bool ShowScrollRightButton => VisibleIndex < VisibleAssets.Count - NumWholeItemsDisplayable;

        private void ScrollLeft()
        {
            // Moves back one page and clamps at 0. Example: index 3 with 4 per page gives -1, so
            // the index becomes 0. The selection follows the first visible item.
            var newIndex = VisibleIndex - NumWholeItemsDisplayable;
            VisibleIndex = Math.Max(0, newIndex);
            SelectedIndex = VisibleIndex;
        }
        
        private void ScrollRight()
        {
            // Clamps so the last page ends at the final item. Example: 10 items, 4 per page, index
            // 4 gives min(6, 8) = 6.
            var maxIndex = VisibleAssets.Count - NumWholeItemsDisplayable;
            var newIndex = VisibleIndex + NumWholeItemsDisplayable;
            VisibleIndex = Math.Min(maxIndex, newIndex);
            SelectedIndex = VisibleIndex;
        }

        public ICommand AddToTimelineCommand { get; }
        public ICommand DoContinuationSearchCommand { get; }
        public ICommand SeeAllCommand { get; }
        public ICommand RetrySearchCommand { get; }
        public ICommand SearchAllCommand { get; }
        public ICommand VisitSupportCommand { get; }
        public ICommand ContactUsCommand { get; }
        public ICommand ScrollLeftCommand { get; }
        public ICommand ScrollRightCommand { get; }
    }
}
