/*
 * Holds the window's current drag-and-drop state as bindable flags, one set per kind of dragged
 * item, and exposes a change event for most kinds. When SetProperty reports a change, each
 * dragging setter refreshes the derived CanDropFromExplorer and IsMediaDragDrop bindings. It then
 * raises an event whose arguments capture the companion Dropped flag, the shared replacing-media
 * flag and, for effects, the effect name, path and category. Callers therefore have to set the
 * Dropped flag and any effect details before changing the dragging flag. The enabled state is also
 * watched, so Explorer drops follow it.
 */
using System;
using InteropDependencies.Animations;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.DragState
{
    public class DragStateViewModel : ViewModelBase, IDragState
    {
        /// <summary>
        /// Source of IsDragDropEnabled. Its change event is subscribed in the constructor so
        /// CanDropFromExplorer is re-evaluated whenever it changes.
        /// </summary>
        private readonly IEnabledState _enabledState;
        
        private bool _isCalloutDragging;
        private bool _calloutDropped;
        public event EventHandler<DragDropChangedEventArgs> IsCalloutDraggingChanged;
        
        private bool _isMediaDragging;
        private bool _isDraggingMultipleContent;
        private bool _isReplacingMedia;
        public event EventHandler<DragDropChangedEventArgs> IsMediaDraggingChanged;

        private bool _mediaDropped;

        private bool _isAssetDragging;
        private bool _isAssetGroupDragging;
        private bool _isAssetFolderDragging;        
        private bool _AssetDropped;
        public event EventHandler<AssetDragDropChangedEventArgs> IsAssetDraggingChanged;

        private bool _isExplorerDragOverWindow;

        public event EventHandler IsExplorerDragOverWindowChanged;
        
        private bool _isTransitionDragging;

        //Animation Drag
        private bool _isAnimationDragging;
        private bool _animationDropped;        
        public event EventHandler<DragDropChangedEventArgs> IsAnimationDraggingChanged;

        //Effect Drag
        private bool _isEffectDragging;
        private bool _effectDropped;
        private string _dragEffectModelName;
        private string _dragEffectCategoryName;
        /// <summary>
        /// Starts as an empty string rather than null, so an effect drag with no path set passes an
        /// empty path to listeners.
        /// </summary>
        private string _dragEffectFilePath = string.Empty;
        private CannedAnimationType _dragCannedAnimationType;
        public event EventHandler<EffectDragDropChangedEventArgs> IsEffectDraggingChanged;
        
        // Asset Service dragging
        private bool _isAssetServiceDragging;
        private bool _assetServiceAssetDropped;
        public event EventHandler<DragDropChangedEventArgs> IsAssetServiceDraggingChanged;

        // Dynamic Caption Dragging
        private bool _isDynamicCaptionDragging;
        private bool _isDynamicCaptionDropped;
        public event EventHandler<DragDropChangedEventArgs> IsDynamicCaptionDraggingChanged;
        
        // Team Asset Dragging
        public event EventHandler<DragDropChangedEventArgs> IsTeamAssetDraggingChanged;
        private bool _isTeamAssetDragging;
        private bool _teamAssetDropped;
        
        public DragStateViewModel(IEnabledState enabledState)
        {
            _enabledState = enabledState ?? throw new ArgumentNullException(nameof(enabledState));
            _enabledState.EnabledStateChanged += _enabledState_EnabledStateChanged;
        }

        private void _enabledState_EnabledStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(CanDropFromExplorer));
        }

        /// <summary>
        /// Explorer drops are allowed only when the editor enables drag and drop and no drag from
        /// inside the app is running. For example, while IsEffectDragging is true the result is
        /// false even with drag and drop enabled.
        /// </summary>
        public bool CanDropFromExplorer => !IsInternalDrag && _enabledState.IsDragDropEnabled;

        /// <summary>
        /// Callout, asset, asset service, team asset and dynamic caption drags count here through
        /// IsMediaDragDrop.
        /// </summary>
        private bool IsInternalDrag => IsMediaDragDrop || IsEffectDragging || IsTransitionDragging || IsAnimationDragging;

        public bool IsCalloutDragging
        {
            get => _isCalloutDragging;
            set
            {
                // The follow-up notifications and the event run only when SetProperty reports a
                // change, so setting the same value twice raises nothing the second time.
                if (SetProperty(ref _isCalloutDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    // The arguments read _calloutDropped at this moment, so CalloutDropped has to
                    // be set before IsCalloutDragging becomes false for listeners to see the drop.
                    IsCalloutDraggingChanged?.Invoke(this,
                        new DragDropChangedEventArgs(_isCalloutDragging, _calloutDropped, _isReplacingMedia));
                }
            }
        }

        public bool CalloutDropped
        {
            get => _calloutDropped;
            set => SetProperty(ref _calloutDropped, value);
        }

        public bool IsMediaDragging
        {
            get => _isMediaDragging;
            set
            {
                if(SetProperty(ref _isMediaDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    // Setting MediaDropped to true and then IsMediaDragging to false gives
                    // arguments of false, true and the current replacing flag. In the reverse
                    // order, the drop is reported as false.
                    IsMediaDraggingChanged?.Invoke(this, 
                        new DragDropChangedEventArgs(_isMediaDragging, MediaDropped, _isReplacingMedia));
                }                
            }
        }

        public event EventHandler IsDraggingMultipleContentChanged;

        public bool IsDraggingMultipleContent
        {
            get => _isDraggingMultipleContent;
            set
            {
                if (SetProperty(ref _isDraggingMultipleContent, value))
                {
                    IsDraggingMultipleContentChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler IsReplacingMediaChanged;

        /// <summary>
        /// This single flag is read into the callout, media, asset, animation, asset service,
        /// dynamic caption and team asset event arguments, not only media drags.
        /// </summary>
        public bool IsReplacingMedia
        {
            get => _isReplacingMedia;
            set
            {
                if (SetProperty(ref _isReplacingMedia, value))
                {
                    IsReplacingMediaChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool MediaDropped
        {
            get => _mediaDropped;
            set => SetProperty(ref _mediaDropped, value);
        }

        public bool IsAssetDragging
        {
            get => _isAssetDragging;
            set
            {
                if (SetProperty(ref _isAssetDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    // IsFolder is passed as false here, so DragNotifier forwards this as a regular
                    // asset drag.
                    IsAssetDraggingChanged?.Invoke(this,
                        new AssetDragDropChangedEventArgs(_isAssetDragging, AssetDropped, _isReplacingMedia, false));
                }                
            }
        }

        public bool IsAssetGroupDragging
        {
            get => _isAssetGroupDragging;
            set => SetProperty(ref _isAssetGroupDragging, value);
        }

        public bool IsAssetFolderDragging
        {
            get => _isAssetFolderDragging;
            set
            {
                if (SetProperty(ref _isAssetFolderDragging, value))
                {
                    // Reuses the asset event with IsFolder true and whatever IsAssetDragging
                    // currently holds. It refreshes neither CanDropFromExplorer nor
                    // IsMediaDragDrop.
                    IsAssetDraggingChanged?.Invoke(this,
                        new AssetDragDropChangedEventArgs(_isAssetDragging, AssetDropped, _isReplacingMedia, true));
                }
            }
        }

        public bool AssetDropped
        {
            get => _AssetDropped;
            set => SetProperty(ref _AssetDropped, value);
        }

        public bool IsExplorerDragOverWindow
        {
            get => _isExplorerDragOverWindow;
            set
            {
                if (SetProperty(ref _isExplorerDragOverWindow, value))
                {
                    IsExplorerDragOverWindowChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsTransitionDragging
        {
            get => _isTransitionDragging; 
            set
            {
                // Transition drags raise no event of their own and are not part of
                // IsMediaDragDrop. They only block Explorer drops through IsInternalDrag.
                if (SetProperty(ref _isTransitionDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                }
            }
        }

        public bool IsAnimationDragging
        {
            get => _isAnimationDragging;
            set
            {
                if (SetProperty(ref _isAnimationDragging, value))
                {
                    // Animation drags count toward CanDropFromExplorer but not IsMediaDragDrop, so
                    // only the former is refreshed.
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    IsAnimationDraggingChanged?.Invoke(this,
                        new DragDropChangedEventArgs(_isAnimationDragging, AnimationDropped, _isReplacingMedia));
                }
            }
        }

        public bool AnimationDropped
        {
            get => _animationDropped;
            set => SetProperty(ref _animationDropped, value);
        }
        
        public string DragEffectFilePath
        {
            get => _dragEffectFilePath;
            set => SetProperty(ref _dragEffectFilePath, value);
        }

        public bool IsEffectDragging
        {
            get => _isEffectDragging;
            set
            {
                if (SetProperty(ref _isEffectDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    // Model name, file path and category are read now, so they must be assigned
                    // before IsEffectDragging changes. DragCannedAnimationType is not included in
                    // these arguments.
                    IsEffectDraggingChanged?.Invoke(this,
                        new EffectDragDropChangedEventArgs(_isEffectDragging, EffectDropped, DragEffectModelName, DragEffectFilePath, DragEffectCategoryName));
                }
            }
        }

        public bool EffectDropped
        {
            get => _effectDropped;
            set => SetProperty(ref _effectDropped, value);
        }

        /// <summary>
        /// True while any of six drag kinds is active. It has no field of its own, so each of those
        /// six setters raises its change notification.
        /// </summary>
        public bool IsMediaDragDrop => IsMediaDragging || IsCalloutDragging || IsAssetDragging || IsAssetServiceDragging || IsTeamAssetDragging || IsDynamicCaptionDragging;


        public string DragEffectModelName
        {
            get => _dragEffectModelName;
            set => SetProperty(ref _dragEffectModelName, value);
        }

        public string DragEffectCategoryName
        {
            get => _dragEffectCategoryName;
            set => SetProperty(ref _dragEffectCategoryName, value);
        }

        public CannedAnimationType DragCannedAnimationType {
            get => _dragCannedAnimationType;
            set => SetProperty(ref _dragCannedAnimationType, value);
        }

        public bool IsAssetServiceDragging
        {
            get => _isAssetServiceDragging;
            set
            {
                if (SetProperty(ref _isAssetServiceDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    IsAssetServiceDraggingChanged?.Invoke(this,
                        new DragDropChangedEventArgs(_isAssetServiceDragging, AssetServiceAssetDropped, _isReplacingMedia));
                }
            }
        }

        public bool AssetServiceAssetDropped
        {
            get => _assetServiceAssetDropped;
            set => SetProperty(ref _assetServiceAssetDropped, value);
        }

        public bool IsDynamicCaptionDragging
        {
            get => _isDynamicCaptionDragging;
            set
            {
                if (SetProperty(ref _isDynamicCaptionDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    // Reads _isDynamicCaptionDropped directly, so IsDynamicCaptionDropped must be
                    // set first for a drop to be reported.
                    IsDynamicCaptionDraggingChanged?.Invoke(this,
                        new DragDropChangedEventArgs(_isDynamicCaptionDragging, _isDynamicCaptionDropped, _isReplacingMedia));
                }
            }
        }

        public bool IsDynamicCaptionDropped
        {
            get => _isDynamicCaptionDropped;
            set => SetProperty(ref _isDynamicCaptionDropped, value);
        }

        public bool IsTeamAssetDragging
        {
            get => _isTeamAssetDragging;
            set
            {
                if (SetProperty(ref _isTeamAssetDragging, value))
                {
                    OnPropertyChanged(nameof(CanDropFromExplorer));
                    OnPropertyChanged(nameof(IsMediaDragDrop));
                    // As with dynamic captions, TeamAssetDropped must be set before this flag
                    // changes for the drop to reach listeners.
                    IsTeamAssetDraggingChanged?.Invoke(this,
                        new DragDropChangedEventArgs(_isTeamAssetDragging, _teamAssetDropped, _isReplacingMedia));
                }
            }
        }

        public bool TeamAssetDropped
        {
            get => _teamAssetDropped;
            set => SetProperty(ref _teamAssetDropped, value);
        }
    }
}
