/*
 * View model that mirrors the editor's zoom scale in the zoom tab and sends user changes back to
 * the editor through the interop. Editor updates arrive on UpdateZoomTab and are written to
 * ZoomScale under the _UpdatingUI flag, so the setter does not echo them back. While a slider drag
 * runs, editor updates are ignored and each change is sent with the drag flag set; the drag-ended
 * command then sends the final value. Most other commands and methods pass straight through to the
 * track gate or the interop.
 */
using System;
using System.Windows.Input;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Animations;
using InteropDependencies.Timeline.Tracks;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The ViewModel for ZoomPanTab.xaml
    /// </summary>
    public class ZoomPanTabViewModel : ViewModelBase
    {
        private readonly ITrack _trackGate;
        private readonly IEditorInterop _editorInterop;
        /// <summary>
        /// True only while UpdateUI applies editor values; it tells the ZoomScale setter not to
        /// send them back to the editor.
        /// </summary>
        private bool _UpdatingUI;
        private ICommand _OneToOneScaleCommand;
        private ICommand _ScaleToFitCommand;
        private ICommand _MaintainAspectRatioCommand;
        /// <summary>
        /// Set between the slider drag-start and drag-end commands. While it is true, UpdateUI
        /// leaves the scale and enabled state alone, so the slider is not moved under the user.
        /// </summary>
        private bool _DragingSlider;
        private ICommand _SliderDragStartedCommand;
        private ICommand _SliderDragEndedCommand;
        private bool _IsToggleButtonChecked = true;
        private int _ZoomScale;
        private bool _AreControlsEnabled;
        private bool _isEditorLocked;

        public ZoomPanTabViewModel(IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop;

            // Without an interop, no track gate is fetched and no updates arrive. Only
            // GetZoomPanPreviewWndObject checks for that case, so the other members need an
            // interop.
            if (editorInterop is not null)
            {
                _trackGate = editorInterop.GetTrackGate();

                // Subscribed only when an interop is supplied.
                _editorInterop.UpdateZoomTab += UpdateUI;
            }
        }

        private void UpdateUI(object sender, ZoomTabUpdateEventArgs e)
        {
            _UpdatingUI = true;
            if (!_DragingSlider)
            {
                ZoomScale = _trackGate.GetZoomScaleFactor();
                AreControlsEnabled = e.HasVisualMediaUnderPlayhead;
            }

            _UpdatingUI = false;
        }

        public void CreateZoomPanPreviewWndObject(IntPtr hwndHost, int width, int height)
        {
            _editorInterop.CreateZoomPanPreviewWndObject(hwndHost, width, height);
        }

        public void ResizeZoomPanPreviewWndObject(int newWidth, int newHeight)
        {
            _editorInterop.ResizeZoomPanPreviewWndObject(newWidth, newHeight);
        }

        public IntPtr GetZoomPanPreviewWndObject()
        {
            return (_editorInterop == null) ? (IntPtr)0 : _editorInterop.GetZoomPanPreviewWndObject();
        }

        public void ShowZoomWnd()
        {
            _editorInterop.ShowZoomWnd();
        }

        public void HideZoomWnd()
        {
            _editorInterop.HideZoomWnd();
        }

        private void OneToOneScale()
        {
            _trackGate.ApplyOneToOneScaling();
        }

        public ICommand OneToOneScaleCommand => _OneToOneScaleCommand ??= new RelayCommand(OneToOneScale,
                                                                                            () => true);

        /// <summary>
        /// The two flags passed are always opposites: true gives (false, true) and false gives
        /// (true, false).
        /// </summary>
        private void ScaleToFit(bool useSelection)
        {
            // if useSelection is true, we will scale to fit to what is selected
            // otherwise, scale to fit to the timeline
            _trackGate.ExpandZoomTrackerToFitMedias(!useSelection, useSelection);
        }
        public ICommand ScaleToFitCommand => _ScaleToFitCommand ??= new RelayCommand<bool>(ScaleToFit,
                                                                                            (_) => true);

        private void MaintainAspectRatio()
        {
            _editorInterop.ToggleMaintainAspectRatio(IsToggleButtonChecked);
        }
        public ICommand MaintainAspectRatioCommand => _MaintainAspectRatioCommand ??= new RelayCommand(() => MaintainAspectRatio(),
                                                                                                        () => true);

        private void SliderDragStarted()
        {
            _DragingSlider = true;
        }
        public ICommand SliderDragStartedCommand => _SliderDragStartedCommand ??= new RelayCommand(() => SliderDragStarted(),
                                                                                                    () => true);

        private void SliderDragEnded()
        {
            // Sends the final scale with the drag flag false before clearing the drag state, so
            // each drag ends with one value sent outside a drag.
            _editorInterop.SetZoomScaleValue(ZoomScale, false);
            _DragingSlider = false;
        }
        public ICommand SliderDragEndedCommand => _SliderDragEndedCommand ??= new RelayCommand(() => SliderDragEnded(),
                                                                                                () => true);

        public bool IsToggleButtonChecked
        {
            get => _IsToggleButtonChecked;
            set => SetProperty(ref _IsToggleButtonChecked, value);
        }

        public int ZoomScale
        {
            get => _ZoomScale;
            set
            {
                // Values below 1 and repeats are dropped without raising PropertyChanged. For
                // example, setting 0 leaves the scale unchanged.
                if (_ZoomScale == value || value < 1)
                {
                    return;
                }

                _ZoomScale = value;
                if (!_UpdatingUI)
                {
                    // Tells the editor, along with the new scale, whether a slider drag is in
                    // progress.
                    _editorInterop.SetZoomScaleValue(_ZoomScale, _DragingSlider);
                }
                OnPropertyChanged(nameof(ZoomScale));
            }
        }

        public bool AreControlsEnabled
        {
            get => _AreControlsEnabled;
            set => SetProperty(ref _AreControlsEnabled, value);
        }

        /// <summary>
        /// Always false, so anything bound to it never shows the aspect ratio.
        /// </summary>
        public bool ShowAspectRatio => false;

        public bool IsEditorLocked
        {
            get => _isEditorLocked;
            set => SetProperty(ref _isEditorLocked, value);
        }
    }
}
