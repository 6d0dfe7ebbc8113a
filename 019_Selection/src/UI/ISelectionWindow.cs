using System.Windows;

namespace Selection.UI;

/// <summary>
/// Defines a selection window.
/// </summary>
public interface ISelectionWindow
{
    /// <summary>
    /// Initializes the selection window.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Displays the selection window to the user.
    /// </summary>
    void Show();

    /// <summary>
    /// Gets or sets the data associated with the window.
    /// </summary>
    /// <value>The data context of the window.</value>
    object DataContext { get; set; }

    /// <summary>
    /// Closes the selection window.
    /// </summary>
    void Close();

    /// <summary>
    /// Determines whether the screen should be gray scale'd.
    /// </summary>
    /// <value><c>true</c> if should grayscale the background. Note: Not gray scaling the background adds a dramatically negative perf hit.</value>
    bool ShouldGrayscaleBitmap { get; }

    /// <summary>
    /// Grayscales the bitmap.
    /// </summary>
    /// <param name="bitmapSource">The bitmap source.</param>
    /// <returns>The grayscaled bitmap.</returns>
    object GrayscaleBitmap(object bitmapSource);

    /// <summary>
    /// Factory function for an <see cref="IDispatcherTimer"/> instance.
    /// </summary>
    /// <returns>A dispatcher timer.</returns>
    IDispatcherTimer CreateDispatcherTimer();

    /// <summary>
    /// Converts a rectangle from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="rectScreen">Rectangle in screen coords.</param>
    /// <returns>Rectangle in window coords.</returns>
    public Rect ScreenToWindow(Rect rectScreen);

    /// <summary>
    /// Converts a point from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="ptScreen">Point in screen coords.</param>
    /// <returns>Point in window coords.</returns>
    public Point ScreenToWindow(Point ptScreen);

    /// <summary>
    /// Converts a size from screen coordinates to window coordinates.
    /// </summary>
    /// <param name="ptScreen">Point in screen coords.</param>
    /// <returns>Point in window coords.</returns>
    public Size ScreenToWindow(Size ptScreen);

    /// <summary>
    /// Converts a rectangle from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="rectWindow">Rectangle in window coords.</param>
    /// <returns>Rectangle in screen coords.</returns>
    public Rect WindowToScreen(Rect rectWindow);

    /// <summary>
    /// Converts a point from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="ptWindow">Point in window coords.</param>
    /// <returns>Point in screen coords.</returns>
    public Point WindowToScreen(Point ptWindow);

    /// <summary>
    /// Converts a size from window coordinates to screen coordinates.
    /// </summary>
    /// <param name="sizeWindow">Size in window coords.</param>
    /// <returns>Point in screen coords.</returns>
    public Size WindowToScreen(Size sizeWindow);
}
