/*
 * Marks a gate that may not be usable yet; IsReady reports whether it is.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IUncertain
    {
        bool IsReady { get; }
    }
}
