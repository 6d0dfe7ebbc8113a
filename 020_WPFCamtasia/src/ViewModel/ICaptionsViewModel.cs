/*
 * Captions view model: stop syncing by command or direct call, focus or deselect captions, and
 * clean up.
 */
using WPFCommonViewModel.Command;


namespace WPFCamtasia.ViewModel
{
    public interface ICaptionsViewModel
    {
        ActionCommand StopSyncCommand { get; }

        void StopSync();
        void CleanUp();
        void FocusSelectedCaption();
        void DeselectCaptions();
    }
}
