namespace Selection.UI;

/// <summary>
/// Defines a simple interface for a dispatcher timer.
/// </summary>
public interface IDispatcherTimer
{
    /// <summary>
    /// A handler to call when the timer expires.
    /// </summary>
    event EventHandler Tick;

    /// <summary>
    /// Gets or sets expected interval before calling <see cref="Tick"/>.
    /// </summary>
    TimeSpan Interval { get; set; }

    /// <summary>
    /// Starts the timer.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops the timer.
    /// </summary>
    void Stop();
}
