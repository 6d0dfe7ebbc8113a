using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// This interface allow us to interact with command histories, without needing a reference of Presentation.Presentations
    /// </summary>
    public interface ICommandHistoryAppContext : IAppContext
    {
        /// <summary>
        /// Freezes the global history after saving it, so changes made in between can be thrown
        /// away by RestoreGlobalCommandHistory.
        /// </summary>
        void FreezeAndSaveGlobalCommandHistory();
        /// <summary>
        /// Pairs with FreezeAndSaveGlobalCommandHistory, so it ends the freeze without restoring
        /// the saved history.
        /// </summary>
        void UnFreezeGlobalCommandHistory();
        void RestoreGlobalCommandHistory();
        IHistoryFreezer HistoryFreezer { get; }
    }
}
