using System.Windows;

namespace Selection;

/// <summary>
/// Defines an interface for finding the smallest object with area containing a given point.
/// </summary>
public interface IObjectFinder
{
    /// <summary>
    /// Clears the cached screen bitmap data and detected window scroll directions.
    /// </summary>
    void ClearCache();

    /// <summary>
    /// Updates the cached screen bitmap data and detected window scroll directions.
    /// </summary>
    /// <param name="HWnd">Window whose data me be cahced.</param>
    Task<bool> UpdateCacheForWindowAsync(IntPtr HWnd);

    /// <summary>
    /// Gets the rectangle of smallest object with area containing a given point.
    /// </summary>
    /// <param name="point">Point in global coordinates (used to do lookup, no snapping to edges). Cannot be null or Empty.</param>
    /// <param name="HWnd">Window for which to cache screen bitmap data.</param>
    /// <returns>Rectangle of object in global coordinates, may be empty!</returns>
    Rect GetObjectRectAtPoint(Point point, IntPtr HWnd);
}
