/*
 * Decides whether the hotspot tip should appear and shows it. The check passes only when the tip
 * is enabled in the general config, the effect is named "Hot Spot", and some selected media that
 * is having an effect added is visible for less than the project edit rate. Showing the dialog
 * writes the user's show-again choice back into that same config flag.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles.Dialogs;
using WPFTimeline.Dialogs;
using WPFTimeline.Interfaces;

namespace WPFTimeline.Hotspots
{
    public class HotspotTipDialogDisplayer : IHotspotTipDialogDisplayer
    {
        private readonly IEditorConfig _config;
        private readonly IMediaProvider _mediaProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;

        public HotspotTipDialogDisplayer(IEditorConfig config, IMediaProvider mediaProvider, IProjectRatesProvider projectRatesProvider)
        {
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        }

        public bool ShouldShowHotspotTipDialog(string effectModelName)
        {
            if (!_config.GeneralConfig.ShowHotspotTip)
                return false;

            // This is an exact, case-sensitive comparison, so any other effect name skips the tip.
            if (effectModelName != "Hot Spot")
                return false;

            // Returns true on the first matching media, and an empty selection gives false.
            foreach (var media in _mediaProvider.SelectedMedia())
                if ((media.MediaTimeDetails.VisibleDuration < _projectRatesProvider.EditRate) && media.EffectBeingAdded)
                    return true;

            return false;
        }

        public void ShowHotspotTipDialog()
        {
            var dialog = new HotspotTipDialog();
            ReusableDialog.ShowModal(dialog, false);
            // Runs after the modal dialog closes, so the user's choice governs the next check.
            _config.GeneralConfig.ShowHotspotTip = dialog.ShowTipAgain();
        }
    }
}
