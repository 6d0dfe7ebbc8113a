/*
 * Decides when path editing can be switched on or off for the selected media and forwards start
 * and stop requests to the path edit gate. Every answer is read from the gate at call time, and
 * nothing is cached here.
 */
using System;
using InteropDependencies.PathEdit;

namespace WPFCommonFiles.MediaPath
{
    public class MediaPathEditCoordinator : IMediaPathEditCoordinator
    {
        private readonly IPathEditGate _pathEditGate;

        public MediaPathEditCoordinator(IPathEditGate pathEditGate)
        {
            _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
        }

        public bool CanTurnOnEditMode()
        {
            return CanChangeEditMode() && IsEditModeOff();
        }

        public void TurnOnEditMode()
        {
            _pathEditGate.StartEditingMediaPath();
        }

        public void TurnOffEditMode()
        {
            _pathEditGate.StopEditingMediaPath();
        }

        /// <summary>
        /// Allowed when exactly one path-editable media item is selected, or when a path effect is
        /// selected. Zero media, or two or more, without a selected effect give false.
        /// </summary>
        public bool CanChangeEditMode()
        {
            return _pathEditGate.GetNumberOfSelectedMediaPathEditableMedia() == 1 || _pathEditGate.IsMediaPathEffectSelected();
        }

        /// <summary>
        /// Toggles by the current state only and does not consult CanChangeEditMode itself.
        /// </summary>
        public void ChangeEditMode()
        {
            if (IsEditModeOff())
            {
                TurnOnEditMode();
            }
            else
            {
                TurnOffEditMode();
            }
        }

        /// <summary>
        /// Off means no selected media is in path editing mode, so a single item being edited
        /// counts as on.
        /// </summary>
        private bool IsEditModeOff()
        {
            return !_pathEditGate.IsAnySelectedMediaInMediaPathEditingMode();
        }
    }
}
