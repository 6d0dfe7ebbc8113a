using System;
using System.Threading.Tasks;
using Routines.Utils;
using WPFCommonFiles.AssetService.Data;

namespace WPFCommonFiles.AssetService
{
    /// <summary>
    /// The asset store's HTTP API: search, category configuration, entitlements and the resolving
    /// of an asset's download address.
    /// </summary>
    public interface IAssetService
    {
        Uri GetAssetServiceAPIBaseUrl();
        Task<EntitlementsResult?> GetEntitlementsAsync(SecureCredential accessToken);
        Task<SearchResult?> SearchAssetsAsync(Filter filter);
        Task<Uri> GetDownloadUrlAsync(Uri url, SecureCredential accessToken, string userAgent);
        Task<CategoryConfigResult?> GetCategoriesConfigAsync();
    }
}
