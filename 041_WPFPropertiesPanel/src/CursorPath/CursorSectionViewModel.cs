/*
 * Connects the cursor section of the properties panel to the editor. It shows cursor opacity,
 * scale and elevation, and exposes the controls for editing the cursor path. UpdateUI pulls values
 * from the panel and editor into the view model. The setters push user edits back through the
 * properties panel, to the effect property, the media property or both, depending on two flags
 * that UpdateBasicProperties sets. Opacity and scale are held as percentages in the view model and
 * as fractions in the properties. While a live preview runs, change notifications for elevation
 * are held back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.CursorPath;
using InteropDependencies;
using InteropDependencies.CursorElevation;
using InteropDependencies.CursorPath;
using InteropDependencies.PathEdit;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.PathEdit;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using BasicEventArgs = WPFCommonFiles.BasicEventArgs;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Each cursor setting has two property types: a media one such as Opacity and an effect one
    /// such as CursorOpacity. Edits, reverts and revertable flags treat each pair together.
    /// </summary>
    public class CursorSectionViewModel : BindableBase, ICursorSectionViewModel, IControlCommandCombinerProvider, ILivePreviewable
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IEditorInterop _editorGate;
        private readonly ICursorPathEditCoordinator _cursorPathEditCoordinator;
        private readonly ICursorElevationGate _cursorElevationGate;

        /// <summary>
        /// This flag and the next decide where setter changes go. Both are false until
        /// UpdateBasicProperties runs, so setters called before then only update the view model.
        /// </summary>
        private bool _shouldSetCursorEffectProperties;
        private bool _shouldSetCursorMediaProperties;

        /// <summary>
        /// Opacity and scale are held in percent. Setters divide by 100 on the way out and
        /// UpdateDoubleProperties multiplies by 100 on the way in.
        /// </summary>
        private double _cursorOpacity;
        private bool _cursorOpacityRevertable;
        private double _cursorScale;
        private bool _cursorScaleRevertable;
        private CursorElevationComboBoxItem _selectedCursorElevation;
        private bool _isCursorElevationRevertable;

        private ICommand _revertCursorPropertiesCommand;
        private ICommand _revertCursorOpacityCommand;
        private ICommand _revertCursorScaleCommand;
        private ICommand _revertCursorElevationCommand;

        private ICommand _editCursorPathCommand;
        private ICommand _restoreMediaCursorPathCommand;

        private bool _allowCursorPathEditing;
        private bool _canRestore;
        private PathLineType _currentCursorPathLineType;
        private PathInterpolaterType _currentCursorPathInterpolaterType;
        private bool _isAnyCursorPathPointSelected;
        /// <summary>
        /// Null is kept when the editor reports no single value. The setter does not push null
        /// back.
        /// </summary>
        private bool? _smoothCursorAcrossEdits;

        public ISelectedTabManager SelectedTabManager { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPropertiesPanelViewChanger PropertiesPanelViewChanger { get; }
        public IHeaderTitleViewModel HeaderTitleViewModel { get; }
        public IEditAllAnimationsViewModel EditAllAnimationsViewModel { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public ICursorReplacementViewModel CursorReplacementViewModel { get; }

        /// <summary>
        /// The constructor replaces this initial instance and fills the new one with exactly three
        /// items.
        /// </summary>
        public ObservableCollection<CursorElevationComboBoxItem> ElevationCollection { get; private set; } =
            new ObservableCollection<CursorElevationComboBoxItem>();

        public CursorSectionViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEditorInterop editorGate,
            ICursorPathEditCoordinator cursorPathEditCoordinator,
            ISelectedTabManager selectedTabManager,
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanelViewChanger propertiesPanelViewChanger,
            IHeaderTitleViewModel headerTitleViewModel,
            IEditAllAnimationsViewModel editAllAnimationsViewModel,
            IControlCommandCombiner controlCommandCombiner,
            ICursorReplacementViewModel cursorReplacementViewModel,
            ICursorElevationGate cursorElevationGate)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _cursorPathEditCoordinator = cursorPathEditCoordinator ?? throw new ArgumentNullException(nameof(cursorPathEditCoordinator));
            _cursorElevationGate = cursorElevationGate ?? throw new ArgumentNullException(nameof(cursorElevationGate));

            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PropertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException(nameof(propertiesPanelViewChanger));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            EditAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            CursorReplacementViewModel = cursorReplacementViewModel ?? throw new ArgumentNullException(nameof(cursorReplacementViewModel));


            // Unset is left out of these choices. The setter for CurrentCursorPathInterpolaterType
            // still accepts Unset, but it does not forward it to the editor.
            InterpolaterTypeItems = new List<PathInterpolaterTypeItem>
            {
                new PathInterpolaterTypeItem(PathInterpolaterType.Linear),
                new PathInterpolaterTypeItem(PathInterpolaterType.EaseIn),
                new PathInterpolaterTypeItem(PathInterpolaterType.EaseOut),
                new PathInterpolaterTypeItem(PathInterpolaterType.EaseInEaseOut)
            };
            ElevationCollection = new ObservableCollection<CursorElevationComboBoxItem>();
            // The order of these items matters: index 0, the original position in media, becomes
            // the default selection below.
            ElevationCollection.Add(new CursorElevationComboBoxItem(cursorElevationGate.GetOriginalPositionInMediaConstant(), cursorElevationGate));
            ElevationCollection.Add(new CursorElevationComboBoxItem(cursorElevationGate.GetOnTopOfMediaEffectsConstant(), cursorElevationGate));
            ElevationCollection.Add(new CursorElevationComboBoxItem(cursorElevationGate.GetAlwaysOnTopConstant(), cursorElevationGate));

            // Assigning through the setter raises the change notification. No property is written,
            // because both write flags are still false at this point.
            SelectedCursorElevation = ElevationCollection[0];

            _editorGate.CursorPathEditingModeChanged += OnCursorPathEditingModeChanged;
            SelectedTabManager.SelectedTabChanged += OnSelectedTabChanged;
        }

        private void OnCursorPathEditingModeChanged(object sender, PathEditingModeChangedEventArgs e)
        {
            // IsFinishEditState depends on the editor's editing mode, so it is re-raised whenever
            // that mode changes.
            RaisePropertyChanged(nameof(IsFinishEditState));
        }

        private void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // Leaving the cursor tab ends any cursor path edit in progress, so editing never
            // continues while the cursor section is hidden.
            if (SelectedTabManager.GetCurrentTab() != MediaTabType.Cursor)
            {
                _editorGate.GetPathEditGate().StopEditingCursorPath();
            }
        }

        public double CursorOpacity
        {
            get => _cursorOpacity;
            set
            {
                // SetProperty returns true only when the value actually changed. Assigning the
                // same percentage again writes nothing to the panel.
                if (SetProperty(ref _cursorOpacity, value))
                {
                    if (_shouldSetCursorEffectProperties)
                    {
                        // For example, a slider value of 75 is written as 0.75. When both flags
                        // are true, the effect property and the media property are each written.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(
                            PropertyType.CursorOpacity, _cursorOpacity / 100,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    }
                    if (_shouldSetCursorMediaProperties)
                    {
                        _propertiesPanel.ChangeDoublePropertyValue(
                            PropertyType.Opacity, _cursorOpacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                }
            }
        }

        public bool IsCursorOpacityRevertable
        {
            get => _cursorOpacityRevertable;
            set => SetProperty(ref _cursorOpacityRevertable, value);
        }

        public double CursorScale
        {
            get => _cursorScale;
            set
            {
                // Same flow as CursorOpacity: for example, 150 percent is written as 1.5 to
                // CursorScale, to ScaleRatio, or to both, depending on the flags.
                if (SetProperty(ref _cursorScale, value))
                {
                    if (_shouldSetCursorEffectProperties)
                    {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(
                            PropertyType.CursorScale, _cursorScale / 100,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    }
                    if (_shouldSetCursorMediaProperties)
                    {
                        _propertiesPanel.ChangeDoublePropertyValue(PropertyType.ScaleRatio, _cursorScale / 100,
                                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                }
            }
        }

        public bool IsCursorScaleRevertable
        {
            get => _cursorScaleRevertable;
            set => SetProperty(ref _cursorScaleRevertable, value);
        }

        public CursorElevationComboBoxItem SelectedCursorElevation
        {
            get => _selectedCursorElevation;
            set
            {
                // A manual equality check is used instead of SetProperty, so that raising the
                // notification can be made conditional on live preview further down.
                if (_selectedCursorElevation == value) return;
                _selectedCursorElevation = value;
                if (_shouldSetCursorEffectProperties)
                {
                    // The elevation is sent as the item's ElevationNumber, not as a percentage, so
                    // no scaling is applied here.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.CursorElevationEffect, _selectedCursorElevation.ElevationNumber,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
                if (_shouldSetCursorMediaProperties)
                {
                    _propertiesPanel.ChangeDoublePropertyValue(
                        PropertyType.CursorElevation, _selectedCursorElevation.ElevationNumber,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                }
                if (!IsLivePreviewActive)
                {
                    // Do not raise property changed events during live preview
                    RaisePropertyChanged(nameof(SelectedCursorElevation));
                }
            }
        }

        public bool IsCursorElevationRevertable
        {
            get => _isCursorElevationRevertable;
            set
            {
                // Unlike the other flags, this setter has no equality check. Every assignment
                // raises a notification unless a live preview is running.
                _isCursorElevationRevertable = value;
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(IsCursorElevationRevertable));
                }
            }
        }

        /// <summary>
        /// Reverts all six cursor property types in one call, including both members of each
        /// media/effect pair.
        /// </summary>
        public ICommand RevertCursorPropertiesCommand =>
            _revertCursorPropertiesCommand ?? (_revertCursorPropertiesCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertPropertyValues(CursorPropertyTypes(), _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () => true));

        public ICommand RevertCursorOpacityCommand =>
            _revertCursorOpacityCommand ?? (_revertCursorOpacityCommand = new DelegateCommand(RevertCursorOpacity));

        public ICommand RevertCursorScaleCommand =>
            _revertCursorScaleCommand ?? (_revertCursorScaleCommand = new DelegateCommand(RevertCursorScale));

        public ICommand RevertCursorElevationCommand =>
            _revertCursorElevationCommand ?? (_revertCursorElevationCommand = new DelegateCommand(RevertCursorElevation));
        
        /// <summary>
        /// Both the media and the effect property are reverted, whatever the current write flags
        /// are. This mirrors RevertCursorPropertiesCommand for a single setting.
        /// </summary>
        private void RevertCursorScale()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.ScaleRatio, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorScale, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertCursorOpacity()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Opacity, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertCursorElevation()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorElevation, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorElevationEffect, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private List<PropertyType> CursorPropertyTypes() => new List<PropertyType>
        {
            PropertyType.Opacity,
            PropertyType.ScaleRatio,
            PropertyType.CursorElevation,
            PropertyType.CursorScale,
            PropertyType.CursorOpacity,
            PropertyType.CursorElevationEffect
        };

        private void EditCursorPath()
        {
            // The coordinator decides what starting an edit means for the current selection.
            // CanEditCursorPath asks the same coordinator whether the command is available.
            _cursorPathEditCoordinator.CoordinateEditing();
        }

        private bool CanEditCursorPath()
        {
            return _cursorPathEditCoordinator.ShouldCoordinateEditing();
        }

        /// <summary>
        /// ObservesProperty makes Prism re-query CanEditCursorPath whenever AllowCursorPathEditing
        /// raises a change, so the button state follows that flag.
        /// </summary>
        public ICommand EditCursorPathCommand =>
            _editCursorPathCommand ?? (_editCursorPathCommand =
                new DelegateCommand(EditCursorPath, CanEditCursorPath)
                .ObservesProperty(() => AllowCursorPathEditing));

        private void RestoreMediaCursorPath()
        {
            _editorGate.GetPathEditGate().RestoreMediaCursorPath();
        }

        /// <summary>
        /// ObservesCanExecute uses CanRestore directly as the can-execute result, so no separate
        /// can-execute method is needed.
        /// </summary>
        public ICommand RestoreMediaCursorPathCommand =>
            _restoreMediaCursorPathCommand ?? (_restoreMediaCursorPathCommand =
                new DelegateCommand(RestoreMediaCursorPath)
                .ObservesCanExecute(() => CanRestore));

        public bool AllowCursorPathEditing
        {
            get => _allowCursorPathEditing;
            set
            {
                // IsFinishEditState is re-raised even when the value did not change. Every
                // assignment of false stops editing, including a repeated false that comes from
                // UpdateBasicProperties.
                SetProperty(ref _allowCursorPathEditing, value);
                RaisePropertyChanged(nameof(IsFinishEditState));
                if (_allowCursorPathEditing is false)
                {
                    _cursorPathEditCoordinator.StopEditing();
                }
            }
        }

        public bool CanRestore
        {
            get => _canRestore;
            set => SetProperty(ref _canRestore, value);
        }

        private bool IsAnySelectedMediaInCursorPathEditingMode 
            => _editorGate.GetPathEditGate().IsAnySelectedMediaInCursorPathEditingMode();

        /// <summary>
        /// True only while editing is allowed and at least one selected media item is in cursor
        /// path editing mode. The second part is read live from the editor on each get.
        /// </summary>
        public bool IsFinishEditState => AllowCursorPathEditing && IsAnySelectedMediaInCursorPathEditingMode;

        public bool IsLineTypeLinearInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.LinearInLinearOut);
        public bool IsLineTypeLinearInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.LinearInCurvedOut);
        public bool IsLineTypeCurvedInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.CurvedInLinearOut);
        public bool IsLineTypeCurvedInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(PathLineType.CurvedInCurvedOut);

        /// <summary>
        /// Each of the four enable flags above asks the editor the same question for its own line
        /// type. They are re-raised together whenever the line type changes.
        /// </summary>
        private bool CanChangeAnySelectedKeyframeToLineType(PathLineType type) => 
            _editorGate.GetPathEditGate().CanChangeAnySelectedCursorPathKeyframeToLineType(type);

        public PathLineType CurrentCursorPathLineType
        {
            get => _currentCursorPathLineType;
            set
            {
                var changed = SetProperty(ref _currentCursorPathLineType, value);
                // Unset is stored but never sent to the editor. The enable flags are re-raised on
                // every assignment, even when the value is unchanged.
                if (changed && _currentCursorPathLineType != PathLineType.Unset)
                {
                    _editorGate.GetPathEditGate().SetCursorPathLineType(_currentCursorPathLineType);
                }
                RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));
            }
        }

        public IEnumerable<PathInterpolaterTypeItem> InterpolaterTypeItems { get; }

        public PathInterpolaterType CurrentCursorPathInterpolaterType
        {
            get => _currentCursorPathInterpolaterType;
            set
            {
                var changed = SetProperty(ref _currentCursorPathInterpolaterType, value);
                // Only a real change to a set interpolater type reaches the editor. Assigning the
                // current value or Unset leaves the editor untouched.
                if (changed && _currentCursorPathInterpolaterType != PathInterpolaterType.Unset)
                {
                    _editorGate.GetPathEditGate().SetCursorPathPointInterpolaterType(_currentCursorPathInterpolaterType);
                }
            }
        }

        public bool IsAnyCursorPathPointSelected
        {
            get => _isAnyCursorPathPointSelected;
            set => SetProperty(ref _isAnyCursorPathPointSelected, value);
        }

        public void UpdateUI(UpdateUIEventArgs e)
        {
            // While the cursor tab is hidden, nothing is refreshed, including the write flags.
            // They keep their last values until the tab is shown again.
            if (!TimelineSelectionState.ShowCursorTab)
            {
                return;
            }

            var args = _propertiesPanel.GetCursorPathArgs();
            if (args is not null)
            {
                // The backing fields are written directly, bypassing the setters, so values read
                // from the editor are not sent straight back to it. Notifications are raised by
                // hand instead.
                _currentCursorPathLineType = args.PathLineType;
                RaisePropertyChanged(nameof(CurrentCursorPathLineType));
                RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));

                _currentCursorPathInterpolaterType = args.PathInterpolaterType;
                RaisePropertyChanged(nameof(CurrentCursorPathInterpolaterType));

                _isAnyCursorPathPointSelected = args.IsAnyCursorPathPointSelected;
                RaisePropertyChanged(nameof(IsAnyCursorPathPointSelected));

                _smoothCursorAcrossEdits = args.SmoothCursorAcrossEdits;
                RaisePropertyChanged(nameof(SmoothCursorAcrossEdits));
            }

            CursorReplacementViewModel.UpdateUI(e);

            // UpdateBasicProperties runs before UpdateDoubleProperties so that the write flags are
            // current when the double values are assigned through the setters.
            if (e.BaseArgs != null)
            {
                UpdateBasicProperties(e.BaseArgs);
            }

            UpdateDoubleProperties(e.DoubleProperties);
            UpdateRevertableProperties(e.RevertableProperties);
            // Indeterminate handling runs last so it can clear an elevation selection that
            // UpdateDoubleProperties has just set.
            UpdateIndeterminateProperties(e.IndeterminateProperties);
        }

        private void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            if (indeterminateProperties.Contains(PropertyType.CursorElevation) || indeterminateProperties.Contains(PropertyType.CursorElevationEffect))
            {
                // A null selection shows a mixed value in the combo box. The backing field is set
                // directly, so nothing is written to the panel.
                _selectedCursorElevation = null;
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(SelectedCursorElevation));
                }
            }
        }

        private void UpdateBasicProperties(BasicEventArgs args)
        {
            AllowCursorPathEditing = args.AllowCursorPathEditing;
            CanRestore = args.CanRestore;

            _shouldSetCursorEffectProperties = args.ShouldSetCursorEffectProperties;
            _shouldSetCursorMediaProperties = args.ShouldSetCursorMediaProperties;
        }

        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            // If both cursor effect props and media cursor props are set at the same time...
            if (_shouldSetCursorEffectProperties && _shouldSetCursorMediaProperties)
            {
                // This branch indexes all six keys, so each one must be present in the dictionary.
                // The larger value of each pair wins: for example, ScaleRatio 0.5 and CursorScale
                // 0.8 give a CursorScale of 80.
                CursorScale = Math.Max(doubleProps[PropertyType.ScaleRatio], doubleProps[PropertyType.CursorScale]) * 100;
                CursorOpacity = Math.Max(doubleProps[PropertyType.Opacity], doubleProps[PropertyType.CursorOpacity]) * 100;
                var cursorElevationPropValue = Math.Max(
                    doubleProps[PropertyType.CursorElevation], 
                    doubleProps[PropertyType.CursorElevationEffect]);
                SelectedCursorElevation = GetTruncatedCursorElevationSelection(cursorElevationPropValue);
                // ... remove the cursor props to avoid doubling the changes
                doubleProps.Remove(PropertyType.ScaleRatio);
                doubleProps.Remove(PropertyType.Opacity);
                doubleProps.Remove(PropertyType.CursorElevation);
                doubleProps.Remove(PropertyType.CursorScale);
                doubleProps.Remove(PropertyType.CursorOpacity);
                doubleProps.Remove(PropertyType.CursorElevationEffect);
            }
            // Keys other than the six cursor types fall through the switch and are ignored.
            foreach (var pair in doubleProps)
            {
                switch (pair.Key)
                {
                    case PropertyType.Opacity:
                        CursorOpacity = pair.Value * 100;
                        break;
                    case PropertyType.ScaleRatio:
                        CursorScale = pair.Value * 100;
                        break;
                    case PropertyType.CursorElevation:
                        SelectedCursorElevation = GetTruncatedCursorElevationSelection(pair.Value);
                        break;
                    case PropertyType.CursorOpacity:
                        CursorOpacity = pair.Value * 100;
                        break;
                    case PropertyType.CursorScale:
                        CursorScale = pair.Value * 100;
                        break;
                    case PropertyType.CursorElevationEffect:
                        SelectedCursorElevation = GetTruncatedCursorElevationSelection(pair.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// The value is floored before it is matched: for example, 1.7 selects the item whose
        /// ElevationNumber is 1. Any value with no matching item falls back to the always-on-top
        /// item, which the constructor always adds.
        /// </summary>
        private CursorElevationComboBoxItem GetTruncatedCursorElevationSelection(double cursorElevationNumber)
        {
            return ElevationCollection.Any(elevation => elevation.ElevationNumber == Math.Floor(cursorElevationNumber))
                       ? ElevationCollection.First(elevation => elevation.ElevationNumber == Math.Floor(cursorElevationNumber))
                       : ElevationCollection.First(elevation => elevation.ElevationNumber == _cursorElevationGate.GetAlwaysOnTopConstant());
        }

        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            // A setting counts as revertable if either its media property or its effect property
            // is revertable.
            IsCursorOpacityRevertable =
                revertableProperties.Contains(PropertyType.Opacity)
                || revertableProperties.Contains(PropertyType.CursorOpacity);
            IsCursorScaleRevertable =
                revertableProperties.Contains(PropertyType.ScaleRatio)
                || revertableProperties.Contains(PropertyType.CursorScale);
            IsCursorElevationRevertable =
                revertableProperties.Contains(PropertyType.CursorElevation)
                || revertableProperties.Contains(PropertyType.CursorElevationEffect);
        }

        public bool? SmoothCursorAcrossEdits
        {
            get => _smoothCursorAcrossEdits;
            set
            {
                // Only a non-null value that has actually changed is applied to the selected
                // media. Null, which means mixed, stays local.
                if (SetProperty(ref _smoothCursorAcrossEdits, value) && _smoothCursorAcrossEdits is not null)
                {
                    _editorGate.GetPathEditGate().SetSmoothCursorAcrossEditsOnSelectedMedia(_smoothCursorAcrossEdits.Value);
                }
            }
        }

        /// <summary>
        /// Set from outside this class. While it is true, the elevation setters skip their change
        /// notifications, but they still write to the panel.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        public void RunLivePreview(object livePreviewItem)
        {
            // Only elevation items are previewed. Any other object passed in is ignored.
            if (livePreviewItem is CursorElevationComboBoxItem item)
            {
                SelectedCursorElevation = item;
            }
        }

        public void SyncLiveProperties()
        {
            // Asks the properties panel to force a UI update.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
