using System.Windows.Input;

namespace WPFCamtasia.DebugMenu
{
    /// <summary>
    /// The commands contained in the Sync Media debug menu
    /// </summary>
    public interface ISyncMediaDebugMenuViewModel
    {
        /// <summary>
        /// Shows a caption sync match failed error.
        /// </summary>
        ICommand ShowMatchFailedErrorCommand { get; }
        
        /// <summary>
        /// Shows a caption sync negative start time error.
        /// </summary>
        ICommand ShowNegativeStartTimeErrorCommand { get; }
        
        /// <summary>
        /// Shows a caption sync generic failed error.
        /// </summary>
        ICommand ShowGenericFailedErrorCommand { get; }
    }
}
