/*
 * Tracks which canvas editing mode is active (crop, pan, corner pin or default) and pushes every
 * change to the editor interop through SetCanvasMode. Crop and pan each combine a stored flag with
 * an override flag by XOR, so the override inverts the stored choice. Selection changes, project
 * resets and tool drag-and-drop events arrive through the constructor's subscriptions and drive
 * the setters. Turning crop or pan on or off also deselects captions. DefaultEditingEnabled is
 * derived, and it is true only while no mode is on.
 */
using Camtasia.IoC;
using FeatureSwitching;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Preview;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles;
using Prism.Events;
using System;
using System.Linq;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Canvas;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Events;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Services;
using WPFTimeline.Interfaces;

namespace WPFCamtasia.Canvas
{
    [Component(typeof(ICanvasModeViewModel))]
    public class CanvasModeViewModel : ViewModelBase, ICanvasModeViewModel
    {
        private bool _cropOverridden;
        private bool _panOverridden;
        private bool _cropEnabled;
        private bool _cornerPinningEnabled;
        private bool _panEnabled;

        private readonly IEditorInterop _editorInterop;
        private readonly ISelectionGate _selectionGate;
        private readonly IDispatcherService _dispatcherService;
        private readonly ICamtasiaFeatureManager _featureManager;
        private readonly ICaptionsViewModel _captionsViewModel;
        private readonly IMediaProvider _mediaProvider;
        /// <summary>
        /// Set only when a drag starts while pan is on, so the drop handler knows to switch pan
        /// back on; cleared once it does.
        /// </summary>
        private bool _enablePanAfterDragging;

        public CanvasModeViewModel(IEditorInterop editorInterop, ISelectionGate selectionGate, IDispatcherService dispatcherService, IMediaProvider mediaProvider,
                                   ICamtasiaFeatureManager featureManager, ICaptionsViewModel captionsViewModel, IEventAggregator eventAggregator)
        {
            if (editorInterop == null)
                throw new ArgumentNullException("editorInterop");

            if (selectionGate == null)
                throw new ArgumentNullException("selectionGate");

            if (dispatcherService == null)
                throw new ArgumentNullException("dispatcherService");

            if(featureManager == null)
                throw new ArgumentNullException("featureManager");

            if (mediaProvider == null)
                throw new ArgumentNullException(nameof(mediaProvider));

            if(captionsViewModel == null)
                throw new ArgumentNullException("captionsViewModel");

            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");

            _mediaProvider = mediaProvider;
            _editorInterop = editorInterop;
            _selectionGate = selectionGate;
            _dispatcherService = dispatcherService;
            _featureManager = featureManager;
            _captionsViewModel = captionsViewModel;

            // The reset event's flag is ignored: any reset returns the canvas to default editing.
            eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(isNewEmptyProject => { DefaultEditingEnabled = true; });
            eventAggregator.GetEvent<ToolDragDropStartedEvent>().Subscribe(DisablePanWhileDragging);
            eventAggregator.GetEvent<ToolDragDropCompletedEvent>().Subscribe(ReenablePanAfterDropping);

            // Subscribed after every field is assigned, because the handler reads the media
            // provider and dispatcher service.
            _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;
        }

        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            // An empty selection leaves crop state as it is; without this return, All over an
            // empty sequence would yield true and turn crop on.
            if (!e.SelectedMediaIds.Any())
                return;

            // Crop becomes enabled only if every selected id resolves to media flagged
            // IsInternalRevMedia; for two ids where one resolves to null, the result is false and
            // crop is turned off.
            var allSelectedAreInternalRevMedia = e.SelectedMediaIds.All(mediaId =>
            {
                var m = _mediaProvider.MediaFromId(mediaId);
                return m != null && m.IsInternalRevMedia;
            });

            // The assignment goes through the dispatcher service rather than running directly on
            // the event's thread, since it raises notifications and calls into captions and the
            // interop.
            _dispatcherService.Invoke(() => CropEnabled = allSelectedAreInternalRevMedia);
        }

        #region ICanvasModeViewModel

        public bool CropOverridden
        {
            get { return _cropOverridden; }
            set
            {
                // Changing the override flips what CropEnabled reports, so both CropEnabled and
                // DefaultEditingEnabled are re-announced and the new mode is sent to the interop.
                if (SetProperty(ref _cropOverridden, value))
                {
                    ReportEditingModeChanged();
                    OnPropertyChanged("CropEnabled");
                    OnPropertyChanged("DefaultEditingEnabled");
                }
            }
        }

        public bool PanOverridden
        {
            get { return _panOverridden; }
            set
            {
                if (SetProperty(ref _panOverridden, value))
                {
                    ReportEditingModeChanged();
                    OnPropertyChanged("PanEnabled");
                    OnPropertyChanged("DefaultEditingEnabled");
                }
            }
        }

        public bool CropEnabled
        {
            // Override inverts the stored value: stored true with override true reads false, and
            // stored false with override true reads true.
            get { return _cropEnabled ^ CropOverridden; }
            set
            {
                if (SetProperty(ref _cropEnabled, value))
                {
                    // Captions are deselected before the new mode is reported.
                    _captionsViewModel.DeselectCaptions();

                    ReportEditingModeChanged();
                    OnPropertyChanged("CropEnabled");
                    OnPropertyChanged("DefaultEditingEnabled");
                }
            }
        }

        public bool CornerPinningEnabled
        {
            get => _cornerPinningEnabled;
            set
            {
                if (SetProperty(ref _cornerPinningEnabled, value))
                {
                    ReportEditingModeChanged();
                    OnPropertyChanged("DefaultEditingEnabled");
                }
            }
        }

        public bool PanEnabled
        {
            // Same XOR rule as crop: the pan override inverts the stored pan flag.
            get { return _panEnabled ^ PanOverridden; }
            set
            {
                if (SetProperty(ref _panEnabled, value))
                {
                    _captionsViewModel.DeselectCaptions();

                    ReportEditingModeChanged();
                    OnPropertyChanged("PanEnabled");
                    OnPropertyChanged("DefaultEditingEnabled");
                }
            }
        }

        public bool DefaultEditingEnabled
        {
            // Derived from the three mode getters, so it includes the effect of both override
            // flags.
            get { return !CropEnabled && !PanEnabled && !CornerPinningEnabled; }
            set
            {
                // Captions are deselected on every assignment, even one that matches the current
                // state and returns early below.
                _captionsViewModel.DeselectCaptions();

                // Compares against the derived state; assigning the value the getter already
                // returns changes nothing further.
                if ((!CropEnabled && !PanEnabled && !CornerPinningEnabled) == value)
                    return;

                // Assigning false while default editing is active turns on no mode; it only raises
                // the notification, and the getter still returns true.
                if (value)
                {
                    // Each setter reports to the interop on its own, so clearing several modes
                    // sends several SetCanvasMode calls.
                    PanEnabled = false;
                    CropEnabled = false;
                    CornerPinningEnabled = false;
                }

                OnPropertyChanged("DefaultEditingEnabled");
            }
        }

        /// <summary>
        /// Runs when a tool drag starts; it acts only if pan is on, remembering that and switching
        /// to default editing.
        /// </summary>
        public void DisablePanWhileDragging()
        {
            if (!PanEnabled)
                return;

            _enablePanAfterDragging = true;
            DefaultEditingEnabled = true;
        }

        /// <summary>
        /// Runs when a tool drop completes; it restores pan only if DisablePanWhileDragging turned
        /// pan off.
        /// </summary>
        public void ReenablePanAfterDropping()
        {
            if (!_enablePanAfterDragging)
                return;

            _enablePanAfterDragging = false;
            PanEnabled = true;
        }
        #endregion

        /// <summary>
        /// Crop takes precedence over pan, and pan over corner pin: with crop and pan both on, Crop
        /// is sent.
        /// </summary>
        private void ReportEditingModeChanged()
        {
            CanvasEditingMode mode = CanvasEditingMode.Default;
            if (CropEnabled)
                mode = CanvasEditingMode.Crop;
            else if (PanEnabled)
                mode = CanvasEditingMode.Pan;
            else if (CornerPinningEnabled)
                mode = CanvasEditingMode.CornerPin;

            _editorInterop.SetCanvasMode(mode);
        }
    }
}
