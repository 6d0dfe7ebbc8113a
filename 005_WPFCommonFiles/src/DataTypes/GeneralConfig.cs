/*
 * Holds plain settings with a default set on each property, so a fresh instance has empty folder
 * paths, every one-off tip on and advanced tooltips on. Only ShowAdvancedToolTips has a backing
 * field and raises an event on change; every other setting is an auto-property that changes
 * silently. GetTipsEnabled sums up the four tip flags as one value.
 */
using System;
using InteropDependencies.Bridge;
using InteropDependencies.DevStageLive;
using InteropDependencies.Timeline;
using WPFCommonFiles.Logging;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// General editor settings: last used folders, which tips still show, and display choices.
    /// </summary>
    public class GeneralConfig
    {
        /// <summary>
        /// Starts true, so advanced tooltips show until they are turned off.
        /// </summary>
        private bool _showAdvancedToolTips = true;

        /// <summary>
        /// Only the setter raises this, after the field has changed, so handlers read the new
        /// value.
        /// </summary>
        public event EventHandler ShowAdvancedToolTipsChanged;

        /// <summary>
        /// Folder paths start as empty strings, not null.
        /// </summary>
        public string MRUImportPath { get; set; } = string.Empty;
        public string MRUOpenProjectPath { get; set; } = string.Empty;
        public string MRUZippedProject { get; set; } = string.Empty;
        public string MRULibzipExportPath { get; set; } = string.Empty;
        public string MRUPackageExportPath { get; set; } = string.Empty;
        public string MRUCaptionImportPath { get; set; } = string.Empty;
        public string MRUCaptionExportPath { get; set; } = string.Empty;
        public string MRULUTImportPath { get; set; } = string.Empty;
        public string AssetDownloadPath { get; set; } = string.Empty;

        public bool ShowAdvancedToolTips
        {
            get => _showAdvancedToolTips;
            set
            {
                // Setting the same value again returns early, so listeners only hear about real
                // changes.
                if (_showAdvancedToolTips == value)
                {
                    return;
                }
                _showAdvancedToolTips = value;
                ShowAdvancedToolTipsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool ShowTemplateSaveTip { get; set; } = true;
        public bool ShowSyncCaptionsTip { get; set; } = true;
        public bool ShowHotspotTip { get; set; } = true;
        public bool ShowEditAllAnimationsTip { get; set; } = true;
        public bool HasShownInitialOnboardingTip { get; set; }
        public bool AlwaysAllowAgenticScriptExecution { get; set; }
        public bool DrawDoubleSidedWaveforms { get; set; }
        public bool LoadProjectsModally { get; set; }
        /// <summary>
        /// This has no initializer, so it starts at the enum's zero value, while ShowEditingState
        /// starts at None.
        /// </summary>
        public ParameterEditingType PreviousParameterEditingState { get; set; }
        public ParameterEditingType ShowEditingState { get; set; } = ParameterEditingType.None;
        public ServerEnvironment ServerEnvironment { get; set; }
        public RevOutputType RevOutput { get; set; }
        public LoggingLevel LoggingLevel { get; set; }
        public double TranscriptHeight { get; set; }
        public int ApplicationThemeIndex { get; set; }
        public int AssetItemsPerCategory { get; set; }

        /// <summary>
        /// All when every one-off tip still shows, None when none does, Some otherwise.
        /// </summary>
        public TipsEnabled GetTipsEnabled()
        {
            // Counts the tip flags that are on. For example, template-save and hotspot on with the
            // other two off gives 2, which is Some; 4 gives All and 0 gives None.
            int shown = (ShowTemplateSaveTip ? 1 : 0) + (ShowSyncCaptionsTip ? 1 : 0) + (ShowHotspotTip ? 1 : 0) + (ShowEditAllAnimationsTip ? 1 : 0);
            return shown == 4 ? TipsEnabled.All : shown == 0 ? TipsEnabled.None : TipsEnabled.Some;
        }
    }
}
