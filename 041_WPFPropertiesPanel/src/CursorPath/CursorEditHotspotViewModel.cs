/*
 * Lets the user edit a cursor image's hotspot, in image pixels, and writes every change straight
 * to the cursor image gate. Editing starts from a StartedEditingCustomCursorEvent or an
 * AddedCustomCursorEvent: StartEditingHotspot reads the stored hotspot and bitmap and caches the
 * original value and the cursor id. Every later change, through HotspotX, HotspotY or the
 * canvas-space DrawingHotspot, goes through the Hotspot setter and is persisted. Leaving through
 * Save or a LeaveEditingCustomCursorEvent keeps the written values. Cancel writes the cached
 * original back before the caches are cleared.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Events;
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorEditHotspotViewModel : BindableBase, ICursorEditHotspotViewModel
    {
        private readonly IEditorInterop _editorGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICursorBitmapImages _cursorBitmapImages;
        private bool _isInHotspotEditMode;
        private Point _hotspot;
        /// <summary>
        /// Set only on the added-cursor path and cleared on leave; it decides whether Cancel is
        /// available.
        /// </summary>
        private bool _isNewlyAddedCursor;
        private ICommand _saveHotspotEditCommand;
        private ICommand _cancelHotspotEditModeCommand;

        /// <summary>
        /// The hotspot read when editing started. It is the value Cancel restores, and the baseline
        /// that tells whether a newly added cursor's hotspot has moved. It is reset to default on
        /// leave.
        /// </summary>
        private Point _hotspotCache;
        /// <summary>
        /// Every write-through targets this cursor id, so it must be set before any Hotspot change.
        /// It becomes an empty pair on leave.
        /// </summary>
        private (string packageId, string cursorName) _hotspotCursorNameCache;
        private BitmapSource _hotspotCursorImageBitmap;

        public CursorEditHotspotViewModel(IEditorInterop editorGate, IEventAggregator eventAggregator, ICursorBitmapImages cursorBitmapImages)
        {
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _cursorBitmapImages = cursorBitmapImages ?? throw new ArgumentNullException(nameof(cursorBitmapImages));

            _eventAggregator.GetEvent<StartedEditingCustomCursorEvent>().Subscribe(OnStartedEditingCursor);
            _eventAggregator.GetEvent<LeaveEditingCustomCursorEvent>().Subscribe(OnLeaveEditingCursor);
            _eventAggregator.GetEvent<AddedCustomCursorEvent>().Subscribe(OnCustomCursorAdded);
        }

        private void OnCustomCursorAdded(CustomCursorAddedEventArgs args)
        {
            // The flag is set before StartEditingHotspot because that method raises
            // CanCancelHotspotEditMode, which reads it.
            _isNewlyAddedCursor = true;
            StartEditingHotspot((args.CursorPackName, args.CursorName));
        }

        private void OnStartedEditingCursor((string PackageName, string CursorName) cursorId)
        {
            StartEditingHotspot(cursorId);
        }

        /// <summary>
        /// The name cache is assigned before Hotspot because the Hotspot setter writes to the
        /// cursor named by the cache. When the stored value differs from the previous _hotspot, the
        /// setter writes that same stored value back, which leaves the cursor unchanged.
        /// </summary>
        private void StartEditingHotspot((string packageId, string cursorName) cursorId)
        {
            _hotspotCache = _editorGate.GetCursorImageGate().GetCursorHotspot(cursorId.packageId, cursorId.cursorName);
            _hotspotCursorNameCache = cursorId;
            HotspotCursorImageBitmap = _cursorBitmapImages.GetCursorBitmap(cursorId.packageId, cursorId.cursorName);
            Hotspot = _hotspotCache;
            IsInHotspotEditMode = true;

            // Raised explicitly because the Hotspot setter raises nothing when the value is equal
            // to the previous one, while the new-cursor flag may still have changed.
            RaisePropertyChanged(nameof(CanCancelHotspotEditMode));
        }

        private void OnLeaveEditingCursor()
        {
            LeaveHotspotEditMode(false);
        }

        public bool IsInHotspotEditMode
        {
            get => _isInHotspotEditMode;
            private set => SetProperty(ref _isInHotspotEditMode, value);
        }

        /// <summary>
        /// Ignores its argument and only makes the view re-read the scale and the canvas hotspot.
        /// </summary>
        public void UpdateUI(UpdateUIEventArgs e)
        {
            UpdateCursorImageProperties();
        }

        private void UpdateCursorImageProperties()
        {
            RaisePropertyChanged(nameof(CursorImageScaledOnControl));
            RaisePropertyChanged(nameof(DrawingHotspot));
        }

        /// <summary>
        /// Fixed canvas size that the scaling and canvas mapping below depend on.
        /// </summary>
        public Size CursorImageControlSize { get; } = new Size(120, 120);

        public Point Hotspot
        {
            get => _hotspot;
            set
            {
                // Only a real change is written through, always with persistToDisk true, so each
                // step of a drag is saved.
                if (SetProperty(ref _hotspot, value))
                {
                    AdjustCursorHotspot(_hotspotCursorNameCache, _hotspot, true);
                    RaisePropertyChanged(nameof(HotspotX));
                    RaisePropertyChanged(nameof(HotspotY));
                    RaisePropertyChanged(nameof(DrawingHotspot));
                }
            }
        }

        public double HotspotX
        {
            get => Hotspot.X;
            // Keeps Y and routes through Hotspot, so editing one coordinate also writes through.
            set => Hotspot = new Point(value, Hotspot.Y);
        }

        public double HotspotY
        {
            get => Hotspot.Y;
            set => Hotspot = new Point(Hotspot.X, value);
        }

        /// <summary>
        /// Example: a 16x32 image takes the height branch, 120/32 = 3.75, so it becomes 60x120. A
        /// 32x32 image takes the width branch, also 3.75. With no bitmap the size is 1x1, giving
        /// 120.
        /// </summary>
        public double CursorImageScaledOnControl
        {
            get
            {
                // We only scale to keep aspect ratio, scale to the largest dimension needed to fit in the control
                // Control.Height / Cursor.Height for scaling if Height is bigger, Control.Width / Cursor.Width for scaling if Width is bigger
                return (HotspotCursorImageSize.Width < HotspotCursorImageSize.Height) ? CursorImageControlSize.Height / HotspotCursorImageSize.Height : CursorImageControlSize.Width / HotspotCursorImageSize.Width;
            }
        }

        /// <summary>
        /// Maps the image hotspot to canvas coordinates, with the image centred on the canvas and Y
        /// flipped. Example: a 32x32 image with hotspot (8,4) normalises to (8-16, 32-4-16) =
        /// (-8,12), scales by 3.75 to (-30,45), then shifts by 60 to (30,105).
        /// </summary>
        public Point DrawingHotspot
        {
            get
            {
                // Without a bitmap the canvas point is (0,0).
                if (HotspotCursorImageBitmap is null)
                    return default;

                var currentCursorImageHotspot = Hotspot;
                var hotspotNormalizedToOrigin = new Point(currentCursorImageHotspot.X - (HotspotCursorImageSize.Width / 2), HotspotCursorImageSize.Height - currentCursorImageHotspot.Y - (HotspotCursorImageSize.Height / 2));
                var cursorImageScaledOnControl = CursorImageScaledOnControl;
                var hotspotNormalizedAndScaledOnControl = new Point(hotspotNormalizedToOrigin.X * cursorImageScaledOnControl, hotspotNormalizedToOrigin.Y * cursorImageScaledOnControl);
                return new Point(hotspotNormalizedAndScaledOnControl.X + (CursorImageControlSize.Width / 2), hotspotNormalizedAndScaledOnControl.Y + (CursorImageControlSize.Height / 2));
            }

            // Inverse of the getter. Canvas (30,105) gives (-30,45), then (-8,12), then (16-8,
            // 32-(16+12)) = (8,4). Assigning Hotspot persists the result.
            set
            {
                var controlCursorHotspot = value;
                var hotspotReverseNormalizeToControl = new Point(controlCursorHotspot.X - (CursorImageControlSize.Width / 2), controlCursorHotspot.Y - (CursorImageControlSize.Height / 2));
                var cursorImageScaledOnControl = CursorImageScaledOnControl;
                var hotspotReverseScaleOnControl = new Point(hotspotReverseNormalizeToControl.X / cursorImageScaledOnControl, hotspotReverseNormalizeToControl.Y / cursorImageScaledOnControl);
                var originPoint = new Point((HotspotCursorImageSize.Width / 2) + hotspotReverseScaleOnControl.X, HotspotCursorImageSize.Height - ((HotspotCursorImageSize.Height / 2) + hotspotReverseScaleOnControl.Y));

                Hotspot = originPoint;
            }
        }

        /// <summary>
        /// Existing cursors can always cancel. A newly added cursor can cancel only once its
        /// hotspot differs from the value loaded at the start.
        /// </summary>
        public bool CanCancelHotspotEditMode => !_isNewlyAddedCursor || _hotspotCache != Hotspot;

        private void AdjustCursorHotspot((string packName, string cursorName) cursorId, Point hotspot, bool persistToDisk)
        {
            _editorGate.GetCursorImageGate().AdjustCursorHotspot(cursorId.packName, cursorId.cursorName, hotspot, persistToDisk);
            // Raised on every write so the Cancel command re-checks CanExecute through
            // ObservesProperty.
            RaisePropertyChanged(nameof(CanCancelHotspotEditMode));
        }

        /// <summary>
        /// Nothing is saved here: every change was already persisted when Hotspot changed.
        /// </summary>
        public ICommand SaveHotspotEditCommand => _saveHotspotEditCommand ??= new DelegateCommand(() => { LeaveHotspotEditMode(false); });
        public ICommand CancelHotspotEditModeCommand => _cancelHotspotEditModeCommand ??= new DelegateCommand(() => { LeaveHotspotEditMode(true); }, () => CanCancelHotspotEditMode).ObservesProperty(() => CanCancelHotspotEditMode);

        public BitmapSource HotspotCursorImageBitmap
        {
            get => _hotspotCursorImageBitmap;
            set
            {
                if (SetProperty(ref _hotspotCursorImageBitmap, value))
                {
                    RaisePropertyChanged(nameof(HotspotCursorImageSize));
                    RaisePropertyChanged(nameof(DrawingHotspot));
                }
            }
        }

        /// <summary>
        /// The 1x1 fallback keeps the scale division finite when there is no bitmap.
        /// </summary>
        public Size HotspotCursorImageSize
        {
            get
            {
                if (HotspotCursorImageBitmap is not null)
                    return new Size(HotspotCursorImageBitmap.Width, HotspotCursorImageBitmap.Height);

                return new Size(1, 1);
            }
        }

        public void LeaveHotspotEditMode(bool revertChanges)
        {
            // The revert must run before the caches are cleared; otherwise it would target the
            // emptied cursor id. _hotspot itself is not reset, and clearing the bitmap makes
            // DrawingHotspot read (0,0).
            if (revertChanges)
                AdjustCursorHotspot(_hotspotCursorNameCache, _hotspotCache, true);
            _hotspotCache = default;
            _hotspotCursorNameCache = (string.Empty, string.Empty);
            _isNewlyAddedCursor = false;
            HotspotCursorImageBitmap = null;

            IsInHotspotEditMode = false;
        }
    }
}
