using CodeGeneration;

namespace Selection.UI;

/// <summary>
/// Defines result of scrolling screen capture callback.
/// </summary>
[GenerateInteropDataObject]
public enum ScrollingCaptureResult
{
    /// <summary>
    /// Success.
    /// </summary>
    Success = 0,

    /// <summary>
    /// Invalid dimensions.
    /// </summary>
    ErrorBadDimensions = 1,

    /// <summary>
    /// Operation already in progress.
    /// </summary>
    ErrorAlreadyObserving = 2,

    /// <summary>
    /// Unable to run operation because operation is already stitching data. Operation will restart observing new data.
    /// </summary>
    ErrorAlreadyStitching = 3,

    /// <summary>
    /// Other error.
    /// </summary>
    ErrorUnknown = 4
}
