using InteropDependencies.Project;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Denotes objects that can provide an IHistoryFreezer.
    /// </summary>
    public interface IHistoryFreezerProvider
    {
        /// <summary>
        /// Gets the history freezer.
        /// </summary>
        IHistoryFreezer HistoryFreezer { get; }
    }
}
