/*
 * Drives the all-categories asset browser and the drill-down into a single category. Categories
 * are built lazily from the service's category config. Every search runs all of them in parallel,
 * caps each to a configured number of visible assets, and publishes the non-empty ones to
 * AssetCategoriesDisplayed together with a SearchResultState. Changes to the term, price filter or
 * safe-search flag either go to the open category or start a new all-categories search built from
 * _lastSearchFilter, which also serves as the token for discarding stale results. Aggregator
 * events open a category, return to all categories with a given term, or reset everything to
 * defaults.
 */
using System.Collections.ObjectModel;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using SharedManagedTypes;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Events;
using WPFCommonFiles.Preview;
using WPFElementsRes.Properties;
using WPFSharedFiles.Extensions;

namespace WPFCommonFiles.AssetService
{
    public class AssetServiceCategoriesViewModel : BindableBase
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IAssetService _assetService;
        public IAssetServiceImporter AssetServiceImporter { get; }
        private readonly IStreamingPreviewWindowManager _streamingPreviewWindowManager;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IAssetMediaThumbnailRetriever _assetMediaThumbnailRetriever;
        private readonly DataTypes.IEditorConfig _editorConfig;
        /// <summary>
        /// Category view models loaded once and reused by every search. They are filled by the
        /// first search that finds this list empty.
        /// </summary>
        private List<AssetCategoryViewModel> _assetCategories = [];
        public ObservableCollection<AssetCategoryViewModel> AssetCategoriesDisplayed { get; } = [];
        private string _searchTerm = string.Empty;
        /// <summary>
        /// Filter of the most recently started all-categories search. DoNewSearch compares against
        /// it by reference to drop stale results. The filter-changing setters copy it, so the
        /// current keywords are kept.
        /// </summary>
        private Filter _lastSearchFilter;
        /// <summary>
        /// When set, the SearchTerm setter searches even if the term is unchanged. The event
        /// handlers set it when results must be refreshed.
        /// </summary>
        private bool _forceSearch = false;
        private AssetCategoryViewModel _currentCategory = null;
        private SearchResultStates _searchResultState;
        private PriceFilter _priceFilter;
        private bool _isSafeSearch = true;
        
        public AssetServiceCategoriesViewModel(IEventAggregator eventAggregator,
            IAssetService assetService,
            IAssetServiceImporter assetServiceImporter,
            IStreamingPreviewWindowManager streamingPreviewWindowManager,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker,
            IUrlLauncherGate urlLauncherGate,
            IAssetMediaThumbnailRetriever assetMediaThumbnailRetriever,
            DataTypes.IEditorConfig editorConfig)
        {
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _assetService = assetService ?? throw new ArgumentNullException(nameof(assetService));
            AssetServiceImporter = assetServiceImporter ?? throw new ArgumentNullException(nameof(assetServiceImporter));
            _streamingPreviewWindowManager = streamingPreviewWindowManager ?? throw new ArgumentNullException(nameof(streamingPreviewWindowManager));
            _assetServiceAnalyticsEventTracker = assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _assetMediaThumbnailRetriever = assetMediaThumbnailRetriever ?? throw new ArgumentNullException(nameof(assetMediaThumbnailRetriever));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));

            // The import task is started and not awaited.
            AddToTimelineCommand = new DelegateCommand<AssetViewModel>((AssetViewModel avm) => { AssetServiceImporter.ImportAssetAsync(avm); });
            RetrySearchCommand = new DelegateCommand(RetrySearch);
            SearchAllCommand = new DelegateCommand(SearchAll);
            VisitSupportCommand = new DelegateCommand(VisitSupport);
            ContactUsCommand = new DelegateCommand(ContactUs);
            BackToCategoriesCommand = new DelegateCommand(BackToCategories);

            _lastSearchFilter = DefaultSearchFilter;


            // The null-conditional skips the subscription when the aggregator returns no event.
            _eventAggregator.GetEvent<ShowAssetCategoryEventArgs>()?.Subscribe(OnShowSingleCategoryView);
            _eventAggregator
                .GetEvent<ShowAllCategoriesWithSearchEventArgs>()?
                .Subscribe(OnShowAllCategoriesViewWithSearch);
            _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>()?.Subscribe(OnResetToDefaults);
        }

        /// <summary>
        /// Shows a copy of the given category with no cap on visible assets (int.MaxValue). The
        /// copy carries the current term, price filter and safe-search flag.
        /// </summary>
        private void OnShowSingleCategoryView(AssetCategoryViewModel assetCategoryViewModel)
        {
            var newCategory = new AssetCategoryViewModel(assetCategoryViewModel);
            
            newCategory.MakeVisibleAssets(int.MaxValue);
            newCategory.SetupSearch(SearchTerm,PriceFilter, IsSafeSearch);
            CurrentCategory = newCategory;
        }

        /// <summary>
        /// Clearing CurrentCategory first makes the SearchTerm setter take the all-categories
        /// branch. The forced flag then makes it search with the first keyword of the category's
        /// filter, even when that term is already displayed.
        /// </summary>
        private void OnShowAllCategoriesViewWithSearch(Filter lastCategorySearchFilter)
        {
            CurrentCategory = null;
            _forceSearch.CallAction(
                () =>
                {
                    _forceSearch = true;
                    SearchTerm = lastCategorySearchFilter.Keywords.First();
                }
            );
        }

        /// <summary>
        /// Returns to the category list and forces a search with an empty term, so results are
        /// refreshed even if the term was already empty.
        /// </summary>
        private void OnResetToDefaults(bool isNewEmptyProject)
        {
            _forceSearch.CallAction(
                () =>
                {
                    _forceSearch = true;
                    BackToCategories();
                    ClearSearch();
                }
            );
        }

        public AssetCategoryViewModel CurrentCategory
        {
            get => _currentCategory;
            private set
            {
                // The dependent properties are re-announced only when the category actually
                // changes.
                if(SetProperty(ref _currentCategory, value))
                {
                    RaisePropertyChanged(nameof(ShowingOneCategory));
                    RaisePropertyChanged(nameof(AssetServiceHeader));
                    RaisePropertyChanged(nameof(SearchLabel));
                }
            }
        }

        public bool ShowingOneCategory => CurrentCategory is not null;
        
        /// <summary>
        /// Builds a new instance on every read, with one empty keyword and the current price and
        /// safe-search settings.
        /// </summary>
        private Filter DefaultSearchFilter => new()
        {
            Keywords = [string.Empty],
            PriceFilter = PriceFilter,
            SafeSearch = IsSafeSearch
        };

        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                // In single-category mode the term only goes to the open category, and
                // _lastSearchFilter is left untouched. In all-categories mode a new search starts.
                // Analytics records a search only for a non-empty term, so clearing the box is not
                // counted.
                if(SetProperty(ref _searchTerm, value) || _forceSearch)
                {
                    if (ShowingOneCategory)
                    {
                        if (value.Length > 0)
                        {
                            _assetServiceAnalyticsEventTracker.ExecutedAssetSearch(AssetServiceViewContext.FromSingleCategory);
                        }
                        CurrentCategory.SearchTerm = _searchTerm;
                    }
                    else
                    {
                        if (value.Length > 0)
                        {
                            _assetServiceAnalyticsEventTracker.ExecutedAssetSearch(AssetServiceViewContext.FromAllCategories);
                        }

                        Filter searchFilter = new()
                        {
                            Keywords = [SearchTerm],
                            PriceFilter = PriceFilter,
                            SafeSearch = IsSafeSearch
                        };
                        DoNewSearch(searchFilter);
                    }
                }
            }
        }

        /// <summary>
        /// As an async void method it cannot be awaited by the caller. The default search starts
        /// only after the category config has been read.
        /// </summary>
        public async void Initialize()
        {
            await LoadAssetCategoriesAsync();
            DoNewSearch(DefaultSearchFilter);
        }

        /// <summary>
        /// Only delegates to the preview window manager; search state is left as it is.
        /// </summary>
        public void CleanUp()
        {
            _streamingPreviewWindowManager.CleanUp();
        }

        public SearchResultStates SearchResultState { get => _searchResultState; private set => SetProperty(ref _searchResultState, value); }

        private void RetrySearch()
        {
            // with { } makes a new instance, so DoNewSearch treats the retry as the latest
            // request.
            DoNewSearch(_lastSearchFilter with { });
        }

        private void SearchAll()
        {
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
        /// Writes the field directly so that no search is triggered, and restores the box to the
        /// keyword of the last all-categories search. Single-category searches never change that
        /// filter.
        /// </summary>
        private void BackToCategories()
        {
            _searchTerm = _lastSearchFilter.Keywords.First();
            RaisePropertyChanged(nameof(SearchTerm));
            CurrentCategory = null;
        }

        /// <summary>
        /// Records the filter before awaiting, clears the display and marks the search as in
        /// progress. Example: a search for "a" is followed by a search for "b" before "a" returns.
        /// When "a" finishes, _lastSearchFilter holds the filter for "b", so "a" returns without
        /// touching any state.
        /// </summary>
        private async void DoNewSearch(Filter searchFilter)
        {
            SearchResultState = SearchResultStates.SearchInProgress;
            _lastSearchFilter = searchFilter;

            AssetCategoriesDisplayed.Clear();

            var searchResult = await SearchAsync(searchFilter);

            // If searchFilter isn't lastSearchFilter this request is stale
            // do net set the SearchResultState or modifty AssetCategoriesDisplayed in this case
            if (!ReferenceEquals(searchFilter, _lastSearchFilter))
            {
                return;
            }

            // On a connectivity failure AssetCategoriesDisplayed stays empty because it was
            // cleared above.
            if (searchResult.NetworkConnectivityIssues)
            {
                SearchResultState = SearchResultStates.CannotReachService;
                return;
            }

            AssetCategoriesDisplayed.AddRange(searchResult.AssetCategoryViewModels);
            // An empty list after a successful search gives NoResults, not CannotReachService.
            SearchResultState = AssetCategoriesDisplayed.Any() ? SearchResultStates.HasResults : SearchResultStates.NoResults;
        }

        /// <summary>
        /// Builds a view model for each config item flagged IsSingleMedia and skips the rest. A
        /// null config gives an empty list, which SearchAsync reports as a connectivity issue.
        /// </summary>
        async private Task<List<AssetCategoryViewModel>> LoadAssetCategoriesAsync()
        {
            var categoriesConfig = await _assetService.GetCategoriesConfigAsync();

            List<AssetCategoryViewModel> assetCategoryViewModels = [];

            if (categoriesConfig is null)
            {
                return assetCategoryViewModels;
            }

            foreach (var categoryItem in categoriesConfig.CategoryItems)
            {
                if (categoryItem.IsSingleMedia)
                {
                    // The title is looked up by the upper-cased two-letter UI language, so "de"
                    // becomes "DE". A language missing from the map falls back to "EN".
                    string CultureLanguageCode = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpper();
                    if (!categoryItem.MapLangCodeToTitle.ContainsKey(CultureLanguageCode))
                        CultureLanguageCode = "EN";

                    string categoryTitle = categoryItem.MapLangCodeToTitle[CultureLanguageCode];
                    string categoryId = categoryItem.ID;

                    var assetCategoryViewModel = new AssetCategoryViewModel(
                        _eventAggregator,
                        _assetService,
                        AssetServiceImporter,
                        _streamingPreviewWindowManager,
                        _assetServiceAnalyticsEventTracker,
                        _urlLauncherGate,
                        _assetMediaThumbnailRetriever,
                        categoryItem.SearchParameters,
                        categoryTitle,
                        categoryId);

                    assetCategoryViewModels.Add(assetCategoryViewModel);
                }
            }

            return assetCategoryViewModels;
        }

        /// <summary>
        /// Loads categories on first use and treats still having none as an unreachable service.
        /// All category searches run concurrently, and if any reports CannotReachService the whole
        /// result is a connectivity issue. Otherwise each category is capped to the configured
        /// count. Only categories with at least one visible asset are kept, each given a trailing
        /// show-all entry.
        /// </summary>
        async private Task<AssetServiceCategoriesSearchResult> SearchAsync(Filter searchFilter)
        {
            if (!_assetCategories.Any())
            {
                var assetCategoryViewModels = await LoadAssetCategoriesAsync();
                _assetCategories.Clear();
                _assetCategories.AddRange(assetCategoryViewModels);
            }

            if (!_assetCategories.Any())
            {
                return AssetServiceCategoriesSearchResult.FromNetworkConnectivityIssues();
            }

            List<AssetCategoryViewModel> assetCategoriesDisplayed = [];
            int AssetsCapPerCategory = _editorConfig.GeneralConfig.AssetItemsPerCategory;

            await Task.WhenAll(_assetCategories.Select(ac => ac.DoNewSearchAsync(searchFilter)));
            foreach(var assetCategory in _assetCategories)
            {
                if (assetCategory.SearchResultState == SearchResultStates.CannotReachService)
                {
                    return AssetServiceCategoriesSearchResult.FromNetworkConnectivityIssues();
                }

                assetCategory.MakeVisibleAssets(AssetsCapPerCategory);
                if (assetCategory.VisibleAssets.Any())
                {
                    assetCategory.AddShowAllAsset();
                    assetCategoriesDisplayed.Add(assetCategory);
                }
            }

            return AssetServiceCategoriesSearchResult.FromList(assetCategoriesDisplayed);
        }

        private void ClearSearch()
        {
            // Goes through the setter so the usual search path runs.
            SearchTerm = string.Empty;
        }

        public System.Windows.Input.ICommand AddToTimelineCommand { get; }
        public System.Windows.Input.ICommand RetrySearchCommand { get; }
        public System.Windows.Input.ICommand SearchAllCommand { get; }
        public System.Windows.Input.ICommand VisitSupportCommand { get; }
        public System.Windows.Input.ICommand ContactUsCommand { get; }
        public System.Windows.Input.ICommand BackToCategoriesCommand { get; }

        public PriceFilter PriceFilter

        {
            get => _priceFilter;
            set
            {
                if(SetProperty(ref _priceFilter, value))
                {
                    if(ShowingOneCategory)
                    {
                        CurrentCategory.PriceFilter = value;
                    }

                    // Keeps the last keywords and safe-search flag and replaces only the price
                    // filter. This all-categories search runs even while a single category is
                    // open.
                    Filter searchFilter = _lastSearchFilter with { PriceFilter = PriceFilter };
                    DoNewSearch(searchFilter);
                }
            }
        }

        /// <summary>
        /// Setting true selects Free and false selects All. The analytics event fires whenever the
        /// result is Free, even if it already was, and the change notification is raised on every
        /// set.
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

        public bool IsSafeSearch
        {
            get => _isSafeSearch;
            set
            {
                if(SetProperty(ref _isSafeSearch, value))
                {
                    if(ShowingOneCategory)
                    {
                        CurrentCategory.IsSafeSearch = value;
                    }

                    // As with PriceFilter, only the safe-search flag of the last filter is
                    // replaced.
                    Filter searchFilter = _lastSearchFilter with { SafeSearch = _isSafeSearch };
                    DoNewSearch(searchFilter);
                }
            }
        }

        /// <summary>
        /// Delegates to the open category, otherwise formats the general header resource.
        /// </summary>
        public string AssetServiceHeader
        {
            get
            {
                return ShowingOneCategory
                    ? CurrentCategory.AssetServiceHeader
                    : string.Format(Resources.IDS_Asset_Service_Header, "Camtasia");
            }
        }

        /// <summary>
        /// Makes the same choice as AssetServiceHeader, for the search box text.
        /// </summary>
        public string SearchLabel
        {
            get
            {
                return ShowingOneCategory
                    ? CurrentCategory.SearchLabel
                    : string.Format(Resources.IDS_Asset_Service_SearchBox_Static_Text, "Camtasia");
            }
        }
    }
}
