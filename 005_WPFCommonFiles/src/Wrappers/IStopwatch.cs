/*
 * Minimal stopwatch with start, reset, and elapsed milliseconds as a long.
 */
namespace WPFCommonFiles.Wrappers;

public interface IStopwatch
{
    void Start();
    void Reset();

    long ElapsedMilliseconds { get; }
}
