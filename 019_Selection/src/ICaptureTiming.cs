using CodeGeneration;

namespace Selection;


/// <summary>
/// Defines a standard interface for capture timing.
/// </summary>
[GenerateInteropInterface]
public interface ICaptureTiming
{
    /// <summary>
    /// Start capture timing.
    /// </summary>
    void StartTiming();

    /// <summary>
    /// Pause capture timing.
    /// </summary>
    void PauseTiming();

    /// <summary>
    /// Resume capture timing.
    /// </summary>
    void ResumeTiming();
}
