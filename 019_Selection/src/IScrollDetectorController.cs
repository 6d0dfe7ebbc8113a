using CodeGeneration;

namespace Selection;

/// <summary>
/// Defines an interface for the client-end scroll detection controls.
/// </summary>
[GenerateInteropController]
public interface IScrollDetectorController
{
    /// <summary>
    /// Gets the scroll state a given window.
    /// </summary>
    /// <param name="hWnd">Window of which to retrieve the scroll state.</param>
    void GetWindowScrollDirections(IntPtr hWnd);
}
