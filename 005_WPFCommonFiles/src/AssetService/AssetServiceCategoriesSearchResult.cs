/*
 * Carries the outcome of an all-categories search: either a non-null list of category view models,
 * or a flag saying the service could not be reached, with the list left empty.
 */
namespace WPFCommonFiles.AssetService;

public class AssetServiceCategoriesSearchResult
{
    public bool NetworkConnectivityIssues { get; private set; } = false;
    public List<AssetCategoryViewModel> AssetCategoryViewModels { get; private set; } = [];

    public static AssetServiceCategoriesSearchResult FromList(List<AssetCategoryViewModel> assetCategoryViewModels)
    {
        // Rejecting null keeps the list always enumerable.
        if (assetCategoryViewModels is null)
        {
            throw new ArgumentNullException(nameof(assetCategoryViewModels));
        }

        return new()
        {
            AssetCategoryViewModels = assetCategoryViewModels
        };
    }

    public static AssetServiceCategoriesSearchResult FromNetworkConnectivityIssues()
    {
        return new()
        {   
            NetworkConnectivityIssues = true
        };
    }
}
