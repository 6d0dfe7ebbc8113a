/*
 * Lets callers turn groups of editor UI elements off and on and read back each element's enabled
 * flag. EnabledStateChanged gives listeners a cue to re-read those flags.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IEnabledState
    {
        /// <summary>
        /// Disable and Enable both default to EnabledStateElement.All, so a call with no argument
        /// passes All.
        /// </summary>
        void Disable(EnabledStateElement elements = EnabledStateElement.All);

        void Enable(EnabledStateElement elements = EnabledStateElement.All);

        event EventHandler EnabledStateChanged;
        
        bool IsTimelineEnabled { get; }

        bool IsToolBarEnabled { get; }

        bool IsMainWindowMenuEnabled { get; }

        bool IsRecorderButtonEnabled { get; }

        bool IsShareButtonEnabled { get; }

        bool IsIdentitySignInEnabled { get; }

        bool IsCanvasModeSelectorEnabled { get; }

        bool MainWindowKeyBindingsEnabled { get; }
        
        bool ArePlaybackControlsEnabled { get; }
        
        bool IsDragDropEnabled { get; }
    }
}
