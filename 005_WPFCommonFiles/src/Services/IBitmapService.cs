using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.Services;

/// <summary>
/// Bitmap loads return null instead of a bitmap when nothing can be loaded.
/// </summary>
public interface IBitmapService
{
    BitmapImage? LoadBitmapFromFile(string filePath);
    Task<BitmapImage?> LoadBitmapFromFileAsync(string filePath);
    BitmapImage? LoadBitmapFromUri(Uri uriSource);
    BitmapImage? LoadBitmapFromUrl(string url);
    /// <summary>
    /// The template may be null, and so may the result.
    /// </summary>
    BitmapSource? BitmapSourceFromControlTemplate(ControlTemplate? controlTemplate, System.Windows.Size size);

    /// <summary>
    /// Attempts to load the most recent available project thumbnail, falling back to current thumbnail.
    /// </summary>
    /// <param name="projectPath">Path to the project file.</param>
    /// <returns>BitmapImage if a thumbnail is found; otherwise null.</returns>
    Task<BitmapImage?> LoadProjectThumbnailAsync(string projectPath);

    /// <summary>
    /// Saves a bitmap to the specified file path as a PNG.
    /// </summary>
    /// <param name="bitmap">The bitmap to save.</param>
    /// <param name="filePath">Destination file path (including file name and .png extension).</param>
    void SaveBitmapToFile(BitmapSource bitmap, string filePath);
}
