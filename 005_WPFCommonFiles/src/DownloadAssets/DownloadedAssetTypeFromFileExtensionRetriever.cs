/*
 * Maps a file extension to a DownloadableAssetTypes value by testing it against fixed extensions
 * and then against the image, video and audio lists from an injected checker. The first match
 * wins, so order matters: device frame and library come before the media lists, and template and
 * package come after them.
 */
using System;
using System.Linq;
using SharedManagedTypes.SupportedFileExtensions;

namespace WPFCommonFiles.DownloadAssets;

public class DownloadedAssetTypeFromFileExtensionRetriever : IDownloadedAssetTypeFromFileExtensionRetriever
{
  private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;

  public DownloadedAssetTypeFromFileExtensionRetriever(ISupportedFileExtensionChecker supportedFileExtensionChecker)
  {
    _supportedFileExtensionChecker = supportedFileExtensionChecker
      ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
  }

  public DownloadableAssetTypes GetTypeFromFileExtension(string fileExtension)
  {
    // Lowercased first so the lowercase literals below match regardless of the input's case; a
    // null extension throws here.
    fileExtension = fileExtension.ToLower();
    if (fileExtension.Length == 0)
      return DownloadableAssetTypes.None;
    // This tests whether the literal contains the extension, not equality: ".tscdf" matches, but
    // so would ".tsc" or "df".
    if ("*.tscdf".Contains(fileExtension))
      return DownloadableAssetTypes.DeviceFrame;

    if (fileExtension == ".libzip")
      return DownloadableAssetTypes.Library;

    var imageExtensions = _supportedFileExtensionChecker.GetSupportedImageExtensions();
    // Each supported entry is checked for containing the extension, so with an entry "*.jpg" both
    // ".jpg" and ".jp" count as images.
    if (imageExtensions.Any(ext => ext.Contains(fileExtension)))
      return DownloadableAssetTypes.Image;

    var videoExtensions = _supportedFileExtensionChecker.GetSupportedVideoExtensions();
    if (videoExtensions.Any(ext => ext.Contains(fileExtension)))
      return DownloadableAssetTypes.Video;

    var audioExtensions = _supportedFileExtensionChecker.GetSupportedAudioExtensions();
    if (audioExtensions.Any(ext => ext.Contains(fileExtension)))
      return DownloadableAssetTypes.Audio;

    if (fileExtension == ".camtemplate")
      return DownloadableAssetTypes.Template;
    if (fileExtension == ".campackage")
      return DownloadableAssetTypes.Package;

    return DownloadableAssetTypes.None;
  }
}
