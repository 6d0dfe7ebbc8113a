/*
 * Backs the media path section of the properties panel. It shows whether path editing is allowed,
 * the current line and interpolater types, point selection and auto-orient, and it pushes user
 * changes to the editor's path edit gate. UpdateUI reads a snapshot from the properties panel and
 * refreshes the bindings without sending most values back to the gate. Commands enter and leave
 * edit mode through the coordinator, and leaving the Editor tab stops editing through the gate.
 * The editor's mode-changed event keeps the finish-edit state current.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using InteropDependencies;
using InteropDependencies.PathEdit;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.PathEdit;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFCommonFiles.MediaPath;

namespace WPFPropertiesPanel.MediaPath
{
    public class MediaPathEditViewModel : BindableBase, IMediaPathEditViewModel
    {
        /// <summary>
        /// Editor interop: the source of the path edit gate and of the mode-changed event.
        /// </summary>
        private readonly IEditorInterop _editorGate;
        private readonly ISelectedTabManager _selectedTabManager;
        private readonly IMediaPathEditCoordinator _mediaPathEditCoordinator;
        private readonly IPropertiesPanel _propertiesPanel;
        private ICommand _changeMediaPathEditModeCommand;
        private ICommand _turnOffMediaPathEditModeCommand;
        private bool _allowMediaPathEditing;
        private bool _isAnyMediaPathPointSelected;
        private PathLineType _currentMediaPathLineType;
        private PathInterpolaterType _currentMediaPathInterpolaterType;
        private bool? _autoOrient;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public MediaPathEditViewModel(IEditorInterop editorInterop, IPropertiesPanel propertiesPanel,
            ITimelineSelectionState timelineSelectionState,
            IEffectModifier effectModifier,
            ISelectedTabManager selectedTabManager,
            IMediaPathEditCoordinator mediaPathEditCoordinator)
        {
            _editorGate = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _selectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            _mediaPathEditCoordinator = mediaPathEditCoordinator ?? throw new ArgumentNullException(nameof(mediaPathEditCoordinator));
            PropertiesExpander = new ViewModel.PropertiesExpander();
            // Built for the media path effect definition that EffectDef returns.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            // Four fixed choices in this order; Unknown has no item, so it is never offered.
            InterpolaterTypeItems = new List<PathInterpolaterTypeItem>
            {
                new PathInterpolaterTypeItem(PathInterpolaterType.TypeEaseBoth),
                new PathInterpolaterTypeItem(PathInterpolaterType.TypeEaseIn),
                new PathInterpolaterTypeItem(PathInterpolaterType.TypeEaseOut),
                new PathInterpolaterTypeItem(PathInterpolaterType.TypeEaseNone)
            };
            // Both handlers keep the view in step with editor state that changes outside this view
            // model.
            _editorGate.MediaPathEditingModeChanged += OnMediaPathEditingModeChanged;
            _selectedTabManager.SelectedTabChanged += OnSelectedTabChanged;
        }

        private void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Switching to any tab other than Editor stops media path editing through the gate;
            // returning to Editor does not restart it.
            if (_selectedTabManager.GetCurrentTab() != WPFCommonFiles.DataTypes.MediaTabType.Editor)
            {
                _pathEditGate.StopEditingMediaPath();
            }
        }

        private void OnMediaPathEditingModeChanged(object sender, PathEditingModeChangedEventArgs e)
        {
            // IsFinishEditState is computed from gate state, so it must be raised again whenever
            // the editor reports a mode change.
            RaisePropertyChanged(nameof(IsFinishEditState));
        }

        public InteropDependencies.Effects.EffectDef EffectDef => EffectCollections.MediaPathDef;

        /// <summary>
        /// Evaluated on each access, so every call reaches whatever gate the editor interop returns
        /// at that moment.
        /// </summary>
        private IPathEditGate _pathEditGate => _editorGate.GetPathEditGate();

        private void ChangeMediaPathEditMode()
        {
            _mediaPathEditCoordinator.ChangeEditMode();
        }

        private bool CanChangeMediaPathEditMode()
        {
            return _mediaPathEditCoordinator.CanChangeEditMode();
        }

        private void TurnOffMediaPathEditMode()
        {
            _mediaPathEditCoordinator.TurnOffEditMode();
        }

        /// <summary>
        /// Created on first read. ObservesProperty makes Prism re-query CanChangeMediaPathEditMode
        /// whenever AllowMediaPathEditing raises PropertyChanged.
        /// </summary>
        public ICommand ChangeMediaPathEditModeCommand => _changeMediaPathEditModeCommand ??
                                                    (_changeMediaPathEditModeCommand =
                                                        new DelegateCommand(
                                                                ChangeMediaPathEditMode,
                                                                CanChangeMediaPathEditMode)
                                                            .ObservesProperty(() => AllowMediaPathEditing));

        public ICommand TurnOffMediaPathEditModeCommand => _turnOffMediaPathEditModeCommand ??
                                                           (_turnOffMediaPathEditModeCommand =
                                                               new DelegateCommand(TurnOffMediaPathEditMode));

        /// <summary>
        /// The gate is asked on every read; nothing here caches the answer.
        /// </summary>
        private bool IsAnySelectedMediaInMediaPathEditingMode => _pathEditGate.IsAnySelectedMediaInMediaPathEditingMode();

        /// <summary>
        /// Example: editing is allowed but no selected media is in editing mode, so the result is
        /// false.
        /// </summary>
        public bool IsFinishEditState => AllowMediaPathEditing && IsAnySelectedMediaInMediaPathEditingMode;

        public bool AllowMediaPathEditing
        {
            get => _allowMediaPathEditing;
            set
            {
                SetProperty(ref _allowMediaPathEditing, value);
                // Raised even when the value did not change, because the finish state also depends
                // on the gate.
                RaisePropertyChanged(nameof(IsFinishEditState));
                // Any false assignment, changed or not, tells the coordinator to turn edit mode
                // off, including the one made by UpdateUI.
                if (!_allowMediaPathEditing)
                {
                    _mediaPathEditCoordinator.TurnOffEditMode();
                }
            }
        }

        public bool IsAnyMediaPathPointSelected
        {
            get => _isAnyMediaPathPointSelected;
            set => SetProperty(ref _isAnyMediaPathPointSelected, value);
        }

        /// <summary>
        /// Each flag asks the gate on read whether any selected keyframe can take that line type.
        /// The flags are refreshed by raising their names after line type assignments and in
        /// UpdateUI.
        /// </summary>
        public bool IsLineTypeLinearInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.LinearInLinearOut);

        public bool IsLineTypeLinearInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.LinearInCurvedOut);

        public bool IsLineTypeCurvedInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.CurvedInLinearOut);

        public bool IsLineTypeCurvedInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.CurvedInCurvedOut);

        private bool CanChangeAnySelectedKeyframeToLineType(PathLineType type)
        {
            return _pathEditGate.CanChangeAnySelectedMediaPathKeyframeToLineType(type);
        }

        public PathLineType CurrentMediaPathLineType
        {
            get => _currentMediaPathLineType;
            set
            {
                // The gate is called only on a real change to a known type; Unknown is stored and
                // shown but not applied.
                if (SetProperty(ref _currentMediaPathLineType, value)
                    && _currentMediaPathLineType != PathLineType.Unknown)
                {
                    _pathEditGate.SetMediaPathLineType(_currentMediaPathLineType);
                }
                // Raised on every assignment, even an unchanged one, so the four enable flags read
                // the gate again.
                RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));
            }
        }

        public IEnumerable<PathInterpolaterTypeItem> InterpolaterTypeItems { get; }

        public PathInterpolaterType CurrentMediaPathInterpolaterType
        {
            get => _currentMediaPathInterpolaterType;
            set
            {
                // Same rule as for the line type: only a changed, known interpolater type is sent
                // to the gate.
                if (SetProperty(ref _currentMediaPathInterpolaterType, value)
                    && _currentMediaPathInterpolaterType != PathInterpolaterType.Unknown)
                {
                    _pathEditGate.SetMediaPathPointInterpolaterType(_currentMediaPathInterpolaterType);
                }
            }
        }

        public void UpdateUI()
        {
            var mediaPathArgs = _propertiesPanel.GetMediaPathArgs();
            // Without args nothing is updated, and the previous values stay.
            if (mediaPathArgs == null)
            {
                return;
            }

            // Goes through the setter, so a false value also turns edit mode off through the
            // coordinator and raises IsFinishEditState again.
            AllowMediaPathEditing = mediaPathArgs.AllowMediaPathEditing;
            // From here on the backing fields are written directly, so values read from the editor
            // are not sent back to the gate. Each write is followed by its own change
            // notification.
            _currentMediaPathLineType = mediaPathArgs.PathLineType;
            RaisePropertyChanged(nameof(CurrentMediaPathLineType));
            RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
            RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
            RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
            RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));
            _currentMediaPathInterpolaterType = mediaPathArgs.PathInterpolaterType;
            RaisePropertyChanged(nameof(CurrentMediaPathInterpolaterType));
            _isAnyMediaPathPointSelected = mediaPathArgs.IsAnyMediaPathPointSelected;
            RaisePropertyChanged(nameof(IsAnyMediaPathPointSelected));
            _autoOrient = mediaPathArgs.AutoOrient;
            RaisePropertyChanged(nameof(AutoOrient));
        }

        public bool? AutoOrient
        {
            get => _autoOrient;
            set
            {
                // Only a changed, non-null value reaches the gate; null is kept and shown but
                // never applied.
                if (SetProperty(ref _autoOrient, value) && _autoOrient.HasValue)
                {
                    _pathEditGate.SetAutoOrient(_autoOrient.Value);
                }
            }
        }
    }
}
