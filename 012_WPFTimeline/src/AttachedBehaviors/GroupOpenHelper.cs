using WPFTimeline.ViewModel;

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    /// A helper class to manage the timers and animations of all collapsed groups, so that only one collapsed group is animating at any given time.
    /// </summary>
    public class GroupOpenHelper : IGroupOpenHelper
    {
        #region Private Fields

        /// <summary>
        /// Instance of the last collapsed group that mouse hovered over.
        /// </summary>
        private IGroupViewModel _LastCollapsedGroupUnderMouse;

        /// <summary>
        /// Instance of the last collapsed group that mouse hovered over with a dropzone.
        /// </summary>
        private IGroupViewModel _LastCollapsedGroupWithDropZoneUnderMouse;

        #endregion Private Fields

        #region IGroupOpenHelper Implementation

        /// <inheritdoc />
        public IGroupViewModel LastCollapsedGroupUnderMouse
        {
            get => _LastCollapsedGroupUnderMouse;
            set
            {
                // A reference check is used, so an equal but separate instance still replaces the
                // stored group. Setting this skips the drop zone cleanup that
                // UpdateCollapsedGroupDropZones does.
                if (ReferenceEquals(_LastCollapsedGroupUnderMouse, value)) { return; }
                // No need to raise a property changed event.
                _LastCollapsedGroupUnderMouse = value;
            }
        }

        /// <inheritdoc />
        public IGroupViewModel LastCollapsedGroupWithDropZoneUnderMouse
        {
            get => _LastCollapsedGroupWithDropZoneUnderMouse;

            set
            {
                if (ReferenceEquals(_LastCollapsedGroupWithDropZoneUnderMouse, value)) { return; }
                // No need to raise a property changed event.
                _LastCollapsedGroupWithDropZoneUnderMouse = value;
            }
        }

        /// <inheritdoc />
        public void UpdateCollapsedGroupDropZones(IGroupViewModel collapsedGroupUnderMouse)
        {
            // Set/reset dropzones
            // The mouse is over a collapsed group.  
            if (collapsedGroupUnderMouse != null)
            {

                // A non-editable group under the mouse changes nothing: the drop zone of the
                // previous group stays open and it is still tracked as the last group.
                if (collapsedGroupUnderMouse.IsNotEditable)
                {
                    return;
                }

                // The drop zone of the previous group is closed before the new one opens, so at
                // most one group tracked here has an open drop zone at a time.
                if (_LastCollapsedGroupUnderMouse != null)
                {
                    // if the mouse is over a different collapsed group than the one that was last flagged with an open drop zone
                    if (!ReferenceEquals(collapsedGroupUnderMouse, _LastCollapsedGroupUnderMouse))
                    {
                        // if the mouse was on a different collapsed group than the one that was last flagged with an open drop zone
                        // then remove the open drop zone from that different group
                        if (_LastCollapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen)
                        {
                            _LastCollapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen = false;
                        }
                    }
                }

                if (!collapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen)
                {
                    // when the mouse enters a collapsed group, add the open drop zone
                    collapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen = true;
                }

                // Stored after the flags change, so the next call compares against the group whose
                // zone is now open.
                _LastCollapsedGroupUnderMouse = collapsedGroupUnderMouse;
            }
            else
            {
                // the mouse is either over the expanded group or not on a group at all, so remove the open drop zone from the last flagged collapsed group, if needed
                if (_LastCollapsedGroupUnderMouse != null)
                {
                    if (_LastCollapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen)
                    {
                        _LastCollapsedGroupUnderMouse.IsCollapsedGroupDropZoneOpen = false;
                    }
                    _LastCollapsedGroupUnderMouse = null;
                }
            }
        }

        /// <inheritdoc />
        public void UpdateCollapsedGroupTimers(IGroupViewModel collapsedGroupWithDropZoneUnderMouse)
        {
            // Set/reset open timer
            // The mouse is over a collapsed group.  
            if (collapsedGroupWithDropZoneUnderMouse != null)
            {

                if (_LastCollapsedGroupWithDropZoneUnderMouse != null)
                {
                    // if the mouse is over a different collapsed group than the one that is flagged with an OpenGroupTimer
                    if (!ReferenceEquals(collapsedGroupWithDropZoneUnderMouse, _LastCollapsedGroupWithDropZoneUnderMouse))
                    {
                        // if the mouse was on a different collapsed group than the one that is flagged with an OpenGroupTimer
                        // then remove the open drop zone timer from that different group
                        if (_LastCollapsedGroupWithDropZoneUnderMouse.IsOpenGroupTimerRunning)
                        {
                            _LastCollapsedGroupWithDropZoneUnderMouse.CancelOpenGroupTimer();
                        }
                    }
                }

                // Checking whether the timer is already running keeps repeated calls from
                // resetting the countdown.
                if (!collapsedGroupWithDropZoneUnderMouse.IsOpenGroupTimerRunning)
                {
                    // when the mouse enters a collapsed group, start the OpenGroupDropZone timer
                    collapsedGroupWithDropZoneUnderMouse.TriggerOpenGroupTimer();
                }

                _LastCollapsedGroupWithDropZoneUnderMouse = collapsedGroupWithDropZoneUnderMouse;
            }
            else
            {
                // the mouse is either over the expanded group or not on a group at all, so remove the open group drop zone timer from the last flagged collapsed group, if needed
                if (_LastCollapsedGroupWithDropZoneUnderMouse != null)
                {
                    if (_LastCollapsedGroupWithDropZoneUnderMouse.IsOpenGroupTimerRunning)
                    {
                        _LastCollapsedGroupWithDropZoneUnderMouse.CancelOpenGroupTimer();
                    }
                    _LastCollapsedGroupWithDropZoneUnderMouse = null;
                }
            }
        }

        /// <inheritdoc />
        public void Reset()
        {
            // The update calls run first so that the last tracked groups get their drop zone
            // closed and their timer cancelled; clearing the properties first would orphan them.
            UpdateCollapsedGroupDropZones(null);
            UpdateCollapsedGroupTimers(null);
            LastCollapsedGroupUnderMouse = null;
            LastCollapsedGroupWithDropZoneUnderMouse = null;
        }

        #endregion IGroupOpenHelper Implementation
    }
}
