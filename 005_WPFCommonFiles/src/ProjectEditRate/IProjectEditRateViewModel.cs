/*
 * Exposes a read-only current EditRate, a settable DefaultEditRate, the ProjectEditRateChoice
 * options, and an EditRateChanged event that listeners can use to react to rate changes.
 */
using System.Collections.ObjectModel;
using WPFCommonFiles.Features.HighFrameRate;

namespace WPFCommonFiles.ProjectEditRate
{
    public interface IProjectEditRateViewModel
    {
        event EditRateChangedEventHandler EditRateChanged;

        double EditRate { get; }

        double DefaultEditRate { get; set; }

        ObservableCollection<ProjectEditRateChoice> ProjectEditRateCollection { get; }
    }
}
