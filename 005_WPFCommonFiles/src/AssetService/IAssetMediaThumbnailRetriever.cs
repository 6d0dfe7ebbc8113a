/*
 * Declares one asynchronous call that takes a thumbnail URI and yields another URI for it. How
 * that result is obtained is left to the implementation.
 */
using SystemInterface.IO;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using ObsaDex.Luma;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Production;
using WPFCommonFiles.Services;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.AssetService
{
    public interface IAssetMediaThumbnailRetriever
    {
        Task<Uri> RetrieveThumbnailAsync(Uri thumbnailUri);
    }
}
