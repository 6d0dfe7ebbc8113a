/*
 * Exposes cursor image state and actions for data binding. Every value is read live from the
 * editor interop's cursor image gate rather than cached. UpdateUI passes each properties-panel
 * update to the cursor selection and hotspot-editing child view models. It then raises change
 * notifications for the gate-backed properties, so bindings and command enablement query the gate
 * again. Three lazily created Prism commands step the playhead between cursor images and add or
 * remove a keyframe. Closing the image section, or changing the media selection during hotspot
 * editing, publishes an event to leave custom cursor editing.
 */
using InteropDependencies;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Events;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System;
using WPFPropertiesPanel.SelectionLogic;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Events;
using PropertiesPanel = InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorReplacementViewModel : BindableBase, ICursorReplacementViewModel
    {
        readonly IEditorInterop _editorGate;
        readonly IEventAggregator _eventAggregator;
        readonly ICursorBitmapImages _cursorBitmapImages;
        ICommand _previousCursorImageCommand;
        ICommand _nextCursorImageCommand;
        bool _isCursorImageSectionOpen;
        ICommand _cursorImageKeyframeAddRemovecommand;
        public ISelectedTabManager SelectedTabManager { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException naming
        /// it, so later getters call through without null checks.
        /// </summary>
        public CursorReplacementViewModel(
            IEditorInterop editorGate, 
            ISelectedTabManager selectedTabManager, 
            ITimelineSelectionState timelineSelectionState,
            IEventAggregator eventAggregator,
            ICursorBitmapImages cursorBitmapImages,
            ICursorSelectionViewModel cursorSelectionViewModel,
            ICursorEditHotspotViewModel cursorEditHotspotViewModel)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));
            CursorSelectionViewModel = cursorSelectionViewModel ?? throw new ArgumentNullException(nameof(cursorSelectionViewModel));
            CursorEditHotspotViewModel = cursorEditHotspotViewModel ?? throw new ArgumentNullException(nameof(cursorEditHotspotViewModel));
        }

        public ICursorSelectionViewModel CursorSelectionViewModel { get; }
        public ICursorEditHotspotViewModel CursorEditHotspotViewModel { get; }

        /// <summary>
        /// The leave-editing event is published before the child view models update. The property
        /// notifications come last, so bindings read gate state only after both children have
        /// handled the same event arguments.
        /// </summary>
        public void UpdateUI(PropertiesPanel.UpdateUIEventArgs e)
        {
            // If the media selection changed while cursor hotspot editing is in progress, exit hotspot editing.
            if (e.MediaSelectionChanged && CursorEditHotspotViewModel.IsInHotspotEditMode)
            {
                _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Publish();
            }

            CursorSelectionViewModel.UpdateUI(e);
            CursorEditHotspotViewModel.UpdateUI(e);
            UpdateCursorImageProperties();
        }

        public bool CanMovePlayheadToPreviousImage
        {
            // The gate has one method for both directions. This property passes true, and the
            // next-image property passes false.
            get { return _editorGate.GetCursorImageGate().CanMovePlayheadToNextImage(true); }
        }

        public bool CanMovePlayheadToNextImage
        {
            get { return _editorGate.GetCursorImageGate().CanMovePlayheadToNextImage(false); }
        }

        public ICommand PreviousCursorImageCommand
        {
            get
            {
                // The command is built on first access and then cached. ObservesProperty makes
                // Prism re-check CanExecute whenever PropertyChanged is raised for
                // CanMovePlayheadToPreviousImage, which UpdateCursorImageProperties does on every
                // UpdateUI.
                return _previousCursorImageCommand ??
                    (_previousCursorImageCommand = new DelegateCommand(this.MovePlayheadToPreviousCursorImage, () => CanMovePlayheadToPreviousImage).
                    ObservesProperty(() => CanMovePlayheadToPreviousImage));
            }
        }

        void MovePlayheadToPreviousCursorImage()
        {
            _editorGate.GetCursorImageGate().MovePlayheadToNextImage(true);
        }

        public ICommand NextCursorImageCommand
        {
            get
            {
                // Uses the same lazy pattern as the previous-image command, with enablement tied
                // to CanMovePlayheadToNextImage notifications.
                return _nextCursorImageCommand ??
                    (_nextCursorImageCommand = new DelegateCommand(this.MovePlayheadToNextCursorImage, () => CanMovePlayheadToNextImage).
                    ObservesProperty(() => CanMovePlayheadToNextImage));
            }
        }

        void MovePlayheadToNextCursorImage()
        {
            _editorGate.GetCursorImageGate().MovePlayheadToNextImage(false);
        }

        public BitmapSource CursorImageBitmap
        {
            get
            {
                var (fileName, displayName) = CurrentCursorId;
                // Returns null, so no image is shown, when either part of the id is empty or the
                // id is the global blank cursor. For example, an id that matches the blank id in
                // both parts yields no bitmap.
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(displayName) || IsBlankCursor)
                {
                    return null;
                }

                return _cursorBitmapImages.GetCursorBitmap(fileName, displayName);
            }
        }

        (string fileName, string displayName) CurrentCursorId
        {
            // The gate is queried on each read, so the id is never stale but may differ between
            // two reads.
            get { return _editorGate.GetCursorImageGate().GetCursorImageId(); }
        }

        public bool IsBlankCursor
        {
            get
            {
                var current = CurrentCursorId;
                var blank = _editorGate.GetCursorImageGate().GlobalBlankCursorID();
                // Both parts must match, using ordinal string equality. A matching file name with
                // a different display name is not treated as blank.
                return current.fileName == blank.fileName && current.displayName == blank.displayName;
            }
        }

        /// <summary>
        /// The gate values are not stored here, so these notifications are the only way bindings
        /// learn of changes. Each string must exactly match a property name, or that binding and
        /// any command observing it stay stale.
        /// </summary>
        void UpdateCursorImageProperties()
        {
            RaisePropertyChanged("CanMovePlayheadToPreviousImage");
            RaisePropertyChanged("CanMovePlayheadToNextImage");
            RaisePropertyChanged("CursorImageBitmap");
            RaisePropertyChanged("CanOpenCursorImageSection");
            RaisePropertyChanged("IsCursorImageSectionOpen");
            RaisePropertyChanged("IsPlayheadOverKeyframe");
            RaisePropertyChanged("CanAddOrRemoveKeyframe");
            RaisePropertyChanged("IsBlankCursor");
        }

        public bool IsCursorImageSectionOpen
        {
            // Reads false whenever the gate disallows changing the cursor image, even if the
            // stored flag is still true from an earlier open.
            get { return CanOpenCursorImageSection && _isCursorImageSectionOpen; }
            set 
            {
                // SetProperty returns true only when the value actually changes. Leaving custom
                // cursor editing is therefore published once per change to closed, not on repeated
                // false assignments.
                if (SetProperty(ref _isCursorImageSectionOpen, value) && !_isCursorImageSectionOpen)
                {
                    _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Publish();
                }
            }
        }

        public bool CanOpenCursorImageSection
        {
            get { return _editorGate.GetCursorImageGate().CanChangeCursorImage(); }
        }
        public bool IsPlayheadOverKeyframe
        {
            get { return _editorGate.GetCursorImageGate().IsPlayheadOverKeyframe(); }
        }

        public ICommand CursorImageKeyframeAddRemovecommand
        {
            get
            {
                return _cursorImageKeyframeAddRemovecommand ??
                    (_cursorImageKeyframeAddRemovecommand = new DelegateCommand(this.AddOrRemoveCursorImageKeyframe, () => CanAddOrRemoveKeyframe).
                    ObservesProperty(() => CanAddOrRemoveKeyframe));
            }
        }

        void AddOrRemoveCursorImageKeyframe()
        {
            // The choice is made when the command runs: an existing keyframe under the playhead is
            // removed, otherwise one is added.
            if (IsPlayheadOverKeyframe)
            {
                _editorGate.GetCursorImageGate().RemoveKeyframe();
            }
            else
            {
                _editorGate.GetCursorImageGate().AddKeyframe();
            }
        }

        public bool CanAddOrRemoveKeyframe
        {
            get { return _editorGate.GetCursorImageGate().CanAddOrRemoveKeyframe(); }
        }

        public string RemoveKeyframeTooltip
        {
            get
            {
                // Returns localized resource text that does not depend on state, so it is never
                // re-notified.
                return WPFElementsRes.Properties.Resources.IDS_Cursor_Keyframe_Indicator_Remove_Keyframe_Tooltip;
            }
        }

        public string AddKeyframeTooltip
        {
            get
            {
                return WPFElementsRes.Properties.Resources.IDS_Cursor_Keyframe_Indicator_Add_Keyframe_Tooltip;
            }
        }

    }
}
