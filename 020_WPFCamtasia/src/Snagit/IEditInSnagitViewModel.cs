/*
 * Pairs a visibility flag with an ActionCommand for each of two entry points, the timeline and the
 * media bin.
 */
using WPFCommonViewModel.Command;


namespace WPFCamtasia.Snagit
{
    public interface IEditInSnagitViewModel
    {
        bool ShowEditInSnagitTimeline { get; }

        bool ShowEditInSnagitMediaBin { get; }

        ActionCommand EditInSnagitFromMediaBinCommand { get; }

        ActionCommand EditInSnagitFromTimelineCommand { get; }
    }
}
