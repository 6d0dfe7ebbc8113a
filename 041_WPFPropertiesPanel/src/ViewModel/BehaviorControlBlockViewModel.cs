/*
 * Backs one labelled row of a behavior section in the properties panel. The row is shown as a
 * slider with a value field, a loop-forever check box, or a two-level combo-box flyout. Edits flow
 * from a bound property setter into SetValues or SetBehaviorStyle, then through SetParameterValue
 * or SetAttributeValue. Those convert units and call the owning section's PropertiesPanel once for
 * each id in its BehaviorIdList. The section's IsConstructing and IsUpdating flags gate the
 * setter-driven writes, so loading values from the model does not echo them back. The class also
 * wraps the injected history freezer and tracks whether an outer edit is open, so per-value edits
 * are not opened inside it.
 */
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using FreezeType = InteropDependencies.Project.FreezeType;
using ParameterUnitType = InteropDependencies.Effects.ParameterUnitType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Implements IHistoryFreezer itself and hands itself out through HistoryFreezer. Controls that
    /// open edits through this object therefore set a flag that changes how SetValues groups
    /// history.
    /// </summary>
    public class BehaviorControlBlockViewModel : ViewModelBase, IHistoryFreezerProvider, IHistoryFreezer
    {
        /// <summary>
        /// Selects the unit conversion in SetParameterValue; left at Unknown, parameter values are
        /// passed to the model unchanged.
        /// </summary>
        public ParameterUnitType ParameterUnitType { get; set; } = ParameterUnitType.Unknown;
        public bool AlreadyUpdated { get; set; }

        private string _ControlName = string.Empty;
        /// <summary>
        /// Loop count written for loop forever. IsChecked writes it, and SetAttributeValue will not
        /// overwrite a behavior that already holds it.
        /// </summary>
        private const double Loop_Forever_Value = -1.0;
        /// <summary>
        /// Bounds used to map the 0 to 100 duration slider onto a span in SetAttributeValue,
        /// inverted so a higher slider value gives a smaller written duration.
        /// </summary>
        private const double Max_Duration = 6.0;
        private const double Min_Duration = 0.0;
        /// <summary>
        /// Sentinel the default-value lookups return when a behavior has no default; the revert
        /// methods skip any behavior that yields it.
        /// </summary>
        private const double Default_Not_Set = -2.0; 

        /// <summary>
        /// Nullable to match a three-state check box; only true counts as checked, so null and
        /// false both leave the slider enabled.
        /// </summary>
        private bool? _IsChecked = false;
        /// <summary>
        /// Owning section: supplies the ids to edit, the PropertiesPanel that performs edits, the
        /// view conversion helpers, and the IsConstructing and IsUpdating flags that suppress
        /// writes.
        /// </summary>
        private readonly BehaviorSectionViewModel _BehaviorSectionVM;
        private double _MinValue;
        private double _MaxValue;
        private double _Value;
        private bool _Revertable;
        private bool _SliderBlockEnabled = true;
        private bool _ShowSliderBlock = false;
        private bool _ShowCheckBoxBlock = false;
        private bool _ShowComboBoxWithFlyoutBlock = false;
        /// <summary>
        /// Injected freezer that all history grouping is forwarded to, either directly from
        /// SetValues and SetBehaviorStyle or through this class's own StartControlEdit and
        /// EndControlEdit.
        /// </summary>
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IProjectEditRateProvider _projectEditRateProvider;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public string ParameterName { get; set; }
        /// <summary>
        /// Used both to display the value and, in ValuesCloseEnough, to decide whether a new value
        /// differs from the current one.
        /// </summary>
        public string TextBoxStringFormat { get; set; } = NeverTranslateClass.NeverTranslate("{0}");
        public string TextBoxTag { get; set; }
        public string ToolTip { get; private set; }

        private List<string> _ComboBoxList = new List<string>();
        /// <summary>
        /// Starts at Unknown; the setter accepts Unknown again even when unchanged, so a reset
        /// always refreshes the header.
        /// </summary>
        private BehaviorStyleType _BehaviorStyleType = BehaviorStyleType.Unknown;
        private string _ComboBoxFlyoutHeader = string.Empty;
        private BehaviorRenderType _BehaviorRenderType;
        private BehaviorCharacterOrderType _BehaviorCharacterOrderType;
        private BehaviorMovementType _BehaviorMovementType = BehaviorMovementType.Unknown;
        private BehaviorDirectionType _BehaviorDirectionType = BehaviorDirectionType.Unknown;
        /// <summary>
        /// Which part of the behavior (such as In, Out or Behaviors) every model call of this block
        /// targets; it also picks the tool tip.
        /// </summary>
        public SubBehaviorType SubBehaviorType { get; set; }
        /// <summary>
        /// None sends numeric edits through the named-parameter path; any other value sends them
        /// through the attribute path and selects the attribute's unit conversion.
        /// </summary>
        public BehaviorAttributeType BehaviorAttributeType { get; set; }
        private ICommand _RevertValueCommand;
        private ICommand _RevertComboFlyoutCommand;

        /// <summary>
        /// Set in the constructor only for LoopCount blocks, so only the loop slider snaps to
        /// ticks.
        /// </summary>
        public bool EnableSnapToTick { get; set; }
        public double StepAmount { get; set; }
        /// <summary>
        /// Ten times StepAmount, derived on every read; a StepAmount of 0.5 gives 5.
        /// </summary>
        public double ShiftStepAmount => 10 * StepAmount;

        /// <summary>
        /// Overload for attribute-driven blocks with no range: passes an empty parameter name and a
        /// 0 to 0 range to the full constructor.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, BehaviorSectionViewModel behaviorSectionVM, string name, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider, IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType,
            behaviorAttributeType,
            string.Empty,
            behaviorSectionVM,
            name,
            0.0,
            0.0,
            showCheckBoxBlock,
            showSliderBlock,
            showCombBoxWithFlyoutBlock,
            historyFreezer,
            projectEditRateProvider,
            getPropertySetterProvider)
        {
            // no-op
        }

        /// <summary>
        /// Overload for attribute-driven blocks with an explicit range; the parameter name is left
        /// empty.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider, IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType,
            behaviorAttributeType,
            string.Empty,
            behaviorSectionVM,
            name,
            minValue,
            maxValue,
            showCheckBoxBlock,
            showSliderBlock,
            showCombBoxWithFlyoutBlock,
            historyFreezer,
            projectEditRateProvider,
            getPropertySetterProvider)
        {
            // no-op
        }

        /// <summary>
        /// Overload for parameter-driven blocks: fixes BehaviorAttributeType to None so SetValues
        /// and RevertValue use the parameter name, with a 0 to 0 range.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider, IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType,
            BehaviorAttributeType.None,
            parameterName,
            behaviorSectionVM,
            name,
            0.0,
            0.0,
            showCheckBoxBlock,
            showSliderBlock,
            showCombBoxWithFlyoutBlock,
            historyFreezer,
            projectEditRateProvider,
            getPropertySetterProvider)
        {
            // no-op
        }

        /// <summary>
        /// Parameter-driven overload with an explicit slider range; attribute type is None.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider, IGetPropertySetterProvider getPropertySetterProvider) :
            this(subBehaviorType,
            BehaviorAttributeType.None,
            parameterName,
            behaviorSectionVM,
            name,
            minValue,
            maxValue,
            showCheckBoxBlock,
            showSliderBlock,
            showCombBoxWithFlyoutBlock,
            historyFreezer,
            projectEditRateProvider,
            getPropertySetterProvider)
        {
            // no-op
        }

        /// <summary>
        /// Every overload ends here. The assignments go through property setters and raise change
        /// notifications. The section's own flags decide whether anything is written to the model.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name, double minValue, double maxValue, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock, IHistoryFreezer historyFreezer, IProjectEditRateProvider projectEditRateProvider, IGetPropertySetterProvider getPropertySetterProvider)
        {
            _historyFreezer = historyFreezer;
            SubBehaviorType = subBehaviorType;
            BehaviorAttributeType = behaviorAttributeType;
            ParameterName = parameterName;

            _BehaviorSectionVM = behaviorSectionVM;
            ControlName = name;
            MinValue = minValue;
            MaxValue = maxValue;
            ShowCheckBoxBlock = showCheckBoxBlock;
            ShowSliderBlock = showSliderBlock;
            ShowComboBoxWithFlyoutBlock = showCombBoxWithFlyoutBlock;
            // Starts empty, so the header update and the flyout revert, which both return on an
            // empty list, do nothing until a Populate method fills it.
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>();
            EnableSnapToTick = behaviorAttributeType == BehaviorAttributeType.LoopCount;
            _projectEditRateProvider = projectEditRateProvider;
            _getPropertySetterProvider = getPropertySetterProvider;
            // Must run last: the tool tip depends on BehaviorAttributeType, SubBehaviorType and
            // ParameterName, all set above.
            LoadToolTip();
        }

        public string ControlName
        {
            get { return _ControlName; }
            set { SetProperty(ref _ControlName, value); }
        }

        /// <summary>
        /// Range bounds are stored for binding only; Value is not clamped against them here.
        /// </summary>
        public double MinValue
        {
            get { return _MinValue; }
            set { SetProperty(ref _MinValue, value); }
        }

        public double MaxValue
        {
            get { return _MaxValue; }
            set { SetProperty(ref _MaxValue, value); }
        }

        /// <summary>
        /// For a format of {0:0.0}, 1.04 and 1.0 both print as 1.0 and count as equal, so the
        /// change is dropped. With the default {0} format, only values that print identically
        /// match.
        /// </summary>
        private bool ValuesCloseEnough(double value1, double value2)
        {
            // The text fields display rounded values. Use this to mean the value is the same.
            var first = string.Format(TextBoxStringFormat, value1);
            var second = string.Format(TextBoxStringFormat, value2);
            return first == second;
        }

        /// <summary>
        /// A new value goes to SetValues with the block's own attribute type. PropertyChanged is
        /// raised even when SetValues writes nothing because the section is loading or the slider
        /// is disabled.
        /// </summary>
        public double Value
        {
            get { return _Value; }
            set
            {
                // Because of this early return, assigning the current display value, such as 0 on
                // a fresh block, neither writes nor notifies.
                if (ValuesCloseEnough(_Value, value)) return;
                _Value = value;
                SetValues(_Value, BehaviorAttributeType);
                OnPropertyChanged(nameof(Value));
            }
        }

        public bool Revertable
        {
            get { return _Revertable; }
            set { SetProperty(ref _Revertable, value); }
        }

        /// <summary>
        /// Loop-forever check box. It enables or disables the slider first, then, unless the
        /// section is loading, writes the loop count to every selected behavior.
        /// </summary>
        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value) return;
                _IsChecked = value;
                // Disabling the slider also makes SetValues return early, so slider movement while
                // the box is checked is never written.
                SliderBlockEnabled = _IsChecked != true;

                // Skipped while the section is constructing or updating, so loading the checked
                // state from the model does not write it back.
                if (!_BehaviorSectionVM.IsConstructing && !_BehaviorSectionVM.IsUpdating)
                {
                    foreach (var id in _BehaviorSectionVM.BehaviorIdList)
                    {
                        if (_IsChecked == true)
                        {
                            // The write always targets the Behaviors part and the LoopCount
                            // attribute, whatever this block's own SubBehaviorType is. This path
                            // opens no history edit of its own.
                            _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(id, SubBehaviorType.Behaviors, BehaviorAttributeType.LoopCount, Loop_Forever_Value);
                        }
                        else
                        {
                            // Unchecking writes the slider's current Value as the loop count.
                            _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(id, SubBehaviorType.Behaviors, BehaviorAttributeType.LoopCount, Value);
                        }
                    }
                }

                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Each of the three Show setters re-raises the other two names when its own value changes,
        /// so bindings that depend on the combination are re-evaluated; with no change nothing is
        /// raised.
        /// </summary>
        public bool ShowSliderBlock
        {
            get => _ShowSliderBlock;
            set
            {
                if (SetProperty(ref _ShowSliderBlock, value))
                {
                    OnPropertyChanged(nameof(ShowCheckBoxBlock));
                    OnPropertyChanged(nameof(ShowComboBoxWithFlyoutBlock));
                }
            }
        }

        /// <summary>
        /// Bound enable state of the slider; SetValues also reads it before any write.
        /// </summary>
        public bool SliderBlockEnabled
        {
            get { return _SliderBlockEnabled; }
            set { SetProperty(ref _SliderBlockEnabled, value); }
        }

        public bool ShowCheckBoxBlock
        {
            get => _ShowCheckBoxBlock;
            set
            {
                if (SetProperty(ref _ShowCheckBoxBlock, value))
                {
                    OnPropertyChanged(nameof(ShowSliderBlock));
                    OnPropertyChanged(nameof(ShowComboBoxWithFlyoutBlock));
                }
            }
        }

        public bool ShowComboBoxWithFlyoutBlock
        {
            get => _ShowComboBoxWithFlyoutBlock;
            set
            {
                if (SetProperty(ref _ShowComboBoxWithFlyoutBlock, value))
                {
                    OnPropertyChanged(nameof(ShowCheckBoxBlock));
                    OnPropertyChanged(nameof(ShowSliderBlock));
                }
            }
        }

        public List<string> ComboBoxList
        {
            get { return _ComboBoxList; }
            set { SetProperty(ref _ComboBoxList, value); }
        }

        public BehaviorStyleType BehaviorStyleType
        {
            get { return _BehaviorStyleType; }
            set
            {
                // An unchanged style is ignored, except Unknown, which always passes so repeated
                // resets still refresh the header.
                if (_BehaviorStyleType == value && value != BehaviorStyleType.Unknown) return;

                // While loading, only the stored value and the header change; nothing is written
                // to the model.
                if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating)
                {
                    _BehaviorStyleType = value;
                    UpdateComboBoxFlyoutHeader();
                    return;
                }

                // Outside loading, the header is not refreshed here. Unknown stops before
                // SetBehaviorStyle, so clearing the style never edits the model.
                _BehaviorStyleType = value;
                if (_BehaviorStyleType == BehaviorStyleType.Unknown) return;

                SetBehaviorStyle(_BehaviorStyleType);
            }
        }

        public string ComboBoxFlyoutHeader
        {
            get { return _ComboBoxFlyoutHeader; }
            set { SetProperty(ref _ComboBoxFlyoutHeader, value); }
        }

        /// <summary>
        /// Choosing All first clears the character order; that nested setter refreshes the header
        /// and writes nothing, because Unknown stops it. The header is then rebuilt and the render
        /// value written.
        /// </summary>
        public BehaviorRenderType BehaviorRenderType
        {
            get { return _BehaviorRenderType; }
            set
            {
                if (_BehaviorRenderType == value) return;

                _BehaviorRenderType = value;
                if (_BehaviorRenderType == BehaviorRenderType.All)
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.Unknown;
                }
                UpdateComboBoxFlyoutHeader();

                if (_BehaviorRenderType == BehaviorRenderType.Unknown) return;

                // The enum is written as its integer value under the Render attribute. SetValues
                // may still skip the write while the section is loading or the slider is disabled.
                SetValues((int)_BehaviorRenderType, BehaviorAttributeType.Render);
            }
        }

        /// <summary>
        /// Same pattern as the render setter: store, refresh the header, and write the integer
        /// value as CharacterOrder unless it is Unknown.
        /// </summary>
        public BehaviorCharacterOrderType BehaviorCharacterOrderType
        {
            get { return _BehaviorCharacterOrderType; }
            set
            {
                if (_BehaviorCharacterOrderType == value) return;

                _BehaviorCharacterOrderType = value;
                UpdateComboBoxFlyoutHeader();

                if (_BehaviorCharacterOrderType == BehaviorCharacterOrderType.Unknown) return;

                SetValues((int)_BehaviorCharacterOrderType, BehaviorAttributeType.CharacterOrder);
            }
        }

        public BehaviorMovementType BehaviorMovementType
        {
            get { return _BehaviorMovementType; }
            set
            {
                if (_BehaviorMovementType == value) return;

                _BehaviorMovementType = value;
                UpdateComboBoxFlyoutHeader();

                if (_BehaviorMovementType == BehaviorMovementType.Unknown) return;

                // A Movement block writes under that attribute. Any other block passes None, and
                // because SetValues routes on the block's own type, a None block writes the value
                // under its ParameterName.
                if (BehaviorAttributeType == BehaviorAttributeType.Movement)
                {
                    SetValues((int)_BehaviorMovementType, BehaviorAttributeType);
                }
                else
                {
                    SetValues((int)_BehaviorMovementType, BehaviorAttributeType.None);
                }
            }
        }

        public BehaviorDirectionType BehaviorDirectionType
        {
            get { return _BehaviorDirectionType; }
            set
            {
                if (_BehaviorDirectionType == value) return;

                _BehaviorDirectionType = value;
                UpdateComboBoxFlyoutHeader();

                if (_BehaviorDirectionType == BehaviorDirectionType.Unknown) return;

                // Direction always passes None; on a parameter-driven block this writes the
                // integer value under ParameterName.
                SetValues((int)_BehaviorDirectionType, BehaviorAttributeType.None);
            }
        }

        /// <summary>
        /// Created on first read and then cached; it can always execute.
        /// </summary>
        public ICommand RevertValueCommand => _RevertValueCommand ?? (_RevertValueCommand = new RelayCommand(() =>
        {
            RevertValue();
        }, () => true));

        public ICommand RevertComboFlyoutCommand => _RevertComboFlyoutCommand ?? (_RevertComboFlyoutCommand = new RelayCommand(() =>
        {
            RevertComboBoxFlyout();
        }, () => true));

        /// <summary>
        /// Restores each selected behavior's default for this block's slider. Defaults are
        /// converted for display, then passed to the same setters used for user input, which apply
        /// their own conversion. It writes directly rather than through SetValues. So it does not
        /// check the loading flags or SliderBlockEnabled, and opens no history edit of its own.
        /// </summary>
        public void RevertValue()
        {
            if (null == _BehaviorSectionVM)
                return;

            foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
            {
                // Routing mirrors SetValues: None means the value lives under ParameterName.
                if (BehaviorAttributeType == BehaviorAttributeType.None)
                {
                    var valNoMatterWhat = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                    // An exact comparison with the sentinel; a behavior without a default keeps
                    // its current value.
                    if (valNoMatterWhat != Default_Not_Set)
                    {
                        var convertedParameter = _BehaviorSectionVM.ConvertParameterValueForView(valNoMatterWhat, ParameterUnitType);
                        SetParameterValue(behaviorId, convertedParameter);
                    }
                }
                else
                {
                    var val = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType, SubBehaviorType);
                    if (val != Default_Not_Set)
                    {
                        var convertedVal = _BehaviorSectionVM.ConvertAttributeValueForView(val, BehaviorAttributeType);
                        SetAttributeValue(behaviorId, convertedVal, BehaviorAttributeType);
                    }
                }
            }
        }

        /// <summary>
        /// Restores flyout defaults. The kind of flyout is read from the first item, in the same
        /// order UpdateComboBoxFlyoutHeader uses: render, movement, direction, then style. Unlike
        /// RevertValue, the default numbers reach the setters without conversion for view.
        /// </summary>
        public void RevertComboBoxFlyout()
        {
            if (null == FirstTierItems || !FirstTierItems.Any()) return;

            // Render
            if (FirstTierItems.First().BehaviorRenderType != BehaviorRenderType.Unknown)
            {
                // Reverts both the render type and the character order of each behavior. The
                // render default is written under this block's own BehaviorAttributeType; the
                // order is written explicitly as CharacterOrder.
                foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    var behaviorRenderTypeVal = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.Render, SubBehaviorType);
                    if (behaviorRenderTypeVal != Default_Not_Set)
                    {
                        SetAttributeValue(behaviorId, behaviorRenderTypeVal, BehaviorAttributeType);
                    }

                    var behaviorCharacterOrderVal = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.CharacterOrder, SubBehaviorType);
                    if (behaviorCharacterOrderVal != Default_Not_Set)
                    {
                        SetAttributeValue(behaviorId, behaviorCharacterOrderVal, BehaviorAttributeType.CharacterOrder);
                    }
                }
            }
            // Movement
            else if (FirstTierItems.First().BehaviorMovementType != BehaviorMovementType.Unknown)
            {
                foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    // A movement block may be attribute- or parameter-driven. The attribute branch
                    // always reads the Movement default but writes it under the block's own
                    // attribute type.
                    if (BehaviorAttributeType != BehaviorAttributeType.None)
                    {
                        var behaviorMovementVal = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorAttributeValue(behaviorId, BehaviorAttributeType.Movement, SubBehaviorType);
                        if (behaviorMovementVal != Default_Not_Set)
                        {
                            SetAttributeValue(behaviorId, behaviorMovementVal, BehaviorAttributeType);
                        }
                    }
                    else
                    {
                        // The model default goes straight to SetParameterValue, which still
                        // applies the ParameterUnitType conversion.
                        var valNoMatterWhat = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                        if (valNoMatterWhat != Default_Not_Set)
                        {
                            SetParameterValue(behaviorId, valNoMatterWhat);
                        }
                    }
                }
            }
            // Direction
            else if (FirstTierItems.First().BehaviorDirectionType != BehaviorDirectionType.Unknown)
            {
                foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    // Direction defaults are parameters stored under ParameterName.
                    var valNoMatterWhat = _BehaviorSectionVM.PropertiesPanel.GetDefaultBehaviorParameterValue(behaviorId, ParameterName, SubBehaviorType);
                    if (valNoMatterWhat != Default_Not_Set)
                    {
                        SetParameterValue(behaviorId, valNoMatterWhat);
                    }
                }
            }
            // Style
            else if (FirstTierItems.First().BehaviorStyleType != BehaviorStyleType.Unknown)
            {
                foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    // Style revert works by name. The default sub behavior name is applied through
                    // ChangeSubBehavior, and a null or empty name leaves that behavior alone.
                    var styleName = _BehaviorSectionVM.PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, SubBehaviorType);
                    if (!string.IsNullOrEmpty(styleName))
                    {
                        _BehaviorSectionVM.PropertiesPanel.ChangeSubBehavior(behaviorId, SubBehaviorType, styleName);
                    }
                }
            }
        }

        /// <summary>
        /// Only when this is true does SetValues open its own history edit. A change made inside an
        /// edit opened through StartControlEdit, or while the section reports a revert in progress,
        /// opens no extra edit.
        /// </summary>
        private bool ShouldFreezeHistoryForValueChange => !FocusReporterActive && !_BehaviorSectionVM.RevertPanelSectionActive;

        /// <summary>
        /// Writes one numeric value to every selected behavior. It returns without writing while
        /// the section is constructing or updating, or while the loop-forever box has disabled the
        /// slider.
        /// </summary>
        private void SetValues(double value, BehaviorAttributeType behaviorAttributeType)
        {
            if (null == _BehaviorSectionVM) return;

            if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating || !SliderBlockEnabled) return;

            // Start and end use the same condition, so an edit opened here wraps the whole loop
            // over ids and closes with cancel set to false.
            if (ShouldFreezeHistoryForValueChange)
                _historyFreezer.StartControlEdit(FreezeType.NumericSlider);

            foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
            {
                // Routing uses the block's own attribute type; the argument only decides which
                // attribute SetAttributeValue targets.
                if (BehaviorAttributeType == BehaviorAttributeType.None)
                {
                    SetParameterValue(behaviorId, value);
                }
                else
                {
                    SetAttributeValue(behaviorId, value, behaviorAttributeType);
                }
            }

            if (ShouldFreezeHistoryForValueChange)
                _historyFreezer.EndControlEdit(FreezeType.NumericSlider, false);
        }

        /// <summary>
        /// Converts from display units before writing. Percentage divides by 100 (50 becomes 0.5),
        /// Angle turns degrees into radians (90 becomes about 1.5708), and other units pass
        /// through. The property setter is fetched for the Behavior category on every call.
        /// </summary>
        private void SetParameterValue(ObjectId behaviorId, double value)
        {
            if (ParameterUnitType == ParameterUnitType.Percentage)
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, SubBehaviorType, ParameterName, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Behavior));
            }
            else if (ParameterUnitType == ParameterUnitType.Angle)
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, SubBehaviorType, ParameterName, value * Math.PI / 180.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Behavior));
            }
            else
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValue(behaviorId, SubBehaviorType, ParameterName, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Behavior));
            }
        }

        /// <summary>
        /// Converts a display value to model units. The Offset, Delay and Duration tests read this
        /// block's own BehaviorAttributeType and write under it. The Magnitude and LoopCount tests
        /// read the argument. The first matching test wins.
        /// </summary>
        private void SetAttributeValue(ObjectId behaviorId, double value, BehaviorAttributeType behaviorAttributeType)
        {
            if ((BehaviorAttributeType == BehaviorAttributeType.Offset) || (BehaviorAttributeType == BehaviorAttributeType.Delay))
            {
                // Scaled by the project edit rate: with an edit rate of 30, a value of 2 is
                // written as 60.
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType, value * _projectEditRateProvider.EditRate);
            }
            else if (BehaviorAttributeType == BehaviorAttributeType.Duration)
            {
                // Maps the 0 to 100 slider onto the 0 to 6 span in reverse, then scales by the
                // edit rate. For a value of 25: 6 × (1 − 0.25) + 0 = 4.5, and with an edit rate of
                // 30 the model gets 135. A value of 100 gives 0, and a value of 0 gives 180.
                var duration = ((Max_Duration - Min_Duration) * (1.0 - (value/100.0)) + Min_Duration ) * _projectEditRateProvider.EditRate;
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType, duration);
            }
            else if (behaviorAttributeType == BehaviorAttributeType.Magnitude)
            {
                // Percent to fraction: 75 is written as 0.75.
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value/100.0);
            }
            else if (behaviorAttributeType == BehaviorAttributeType.LoopCount)
            {
                // A behavior set to loop forever keeps that setting; slider changes apply only to
                // behaviors with a finite count.
                var loopTime = _BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType);
                if (loopTime == Loop_Forever_Value)
                    return;

                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value);
            }
            else
            {
                _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType, value);
            }
        }

        /// <summary>
        /// Applies a chosen style. The history edit always opens and closes, even when the block is
        /// not a Style block and nothing is written.
        /// </summary>
        private void SetBehaviorStyle(BehaviorStyleType styleType)
        {
            if (null == _BehaviorSectionVM) return;

            if (_BehaviorSectionVM.IsConstructing) return;

            _historyFreezer.StartControlEdit(FreezeType.NumericSlider);

            if (BehaviorAttributeType == BehaviorAttributeType.Style)
            {
                // Because this change can change the available behavior attributes, we need to 
                // go through the behavior section code and pretend like this change came from the quick properties.
                foreach (var behaviorId in _BehaviorSectionVM.BehaviorIdList)
                {
                    _BehaviorSectionVM.PropertiesPanel.ChangeSubBehavior(behaviorId, SubBehaviorType, styleType.BehaviorStyleTypeToModelString());
                }
                // Runs once after all selected behaviors have changed, not once per id.
                _BehaviorSectionVM.RefreshTab(SubBehaviorType);
            }

            _historyFreezer.EndControlEdit(FreezeType.NumericSlider, false);
        }

        /// <summary>
        /// Builds the flyout's closed-state text from the current selection, choosing the format by
        /// the first item's kind. An empty result, including when no kind matches, is shown as a
        /// single dash.
        /// </summary>
        private void UpdateComboBoxFlyoutHeader()
        {
            if (null == FirstTierItems || !FirstTierItems.Any()) return;
            
            var stringBuilder = new StringBuilder();
            string comboBoxFlyoutHeader;
            if (FirstTierItems.First().BehaviorRenderType != BehaviorRenderType.Unknown)
            {
                stringBuilder.Append(BehaviorRenderType.BehaviorRenderTypeToString());

                var renderChildStr = BehaviorCharacterOrderType.BehaviorCharacterOrderTypeToString();
                // The order text is appended after " - " only when it is non-empty; otherwise the
                // render text stands alone.
                comboBoxFlyoutHeader = string.IsNullOrEmpty(renderChildStr) ? stringBuilder.ToString() :
                    stringBuilder.Append(NeverTranslateClass.NeverTranslate(" - ") + renderChildStr).ToString();
            }
            else if (FirstTierItems.First().BehaviorMovementType != BehaviorMovementType.Unknown)
            {
                stringBuilder.Append(BehaviorMovementType.BehaviorMovementTypeToMenuString());

                var movementChildStr = BehaviorMovementType.BehaviorMovementTypeToHeaderString();
                // Movement reverses the layout: the header string is inserted at position 0,
                // before the menu string, with " - " between them.
                comboBoxFlyoutHeader = string.IsNullOrEmpty(movementChildStr) ? stringBuilder.ToString() :
                    stringBuilder.Insert(0, movementChildStr + NeverTranslateClass.NeverTranslate(" - ")).ToString();
            }
            else if (FirstTierItems.First().BehaviorDirectionType != BehaviorDirectionType.Unknown)
            {
                comboBoxFlyoutHeader = BehaviorDirectionType.BehaviorDirectionTypeToString();
            }
            else if (FirstTierItems.First().BehaviorStyleType != BehaviorStyleType.Unknown)
            {
                comboBoxFlyoutHeader = (BehaviorStyleType.BehaviorStyleTypeToDisplayString());
            }
            else
            {
                comboBoxFlyoutHeader = string.Empty;
            }

            ComboBoxFlyoutHeader = string.IsNullOrEmpty(comboBoxFlyoutHeader) ? NeverTranslateClass.NeverTranslate("-") : comboBoxFlyoutHeader;
        }

        /// <summary>
        /// Replaced wholesale by the Populate methods. The auto-property raises no change
        /// notification, so a binding that has already read it is not told about the new
        /// collection.
        /// </summary>
        public ObservableCollection<FirstTierComboBoxFlyoutItem> FirstTierItems { get; set; }

        /// <summary>
        /// Fills the flyout for the render block. All selects at once from the first tier.
        /// PerCharacter has no first-tier command and is chosen only through one of its
        /// character-order children.
        /// </summary>
        public void PopulateTypeAndCharacterOrderComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.All,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        RenderCategoryItemSelected(BehaviorRenderType.All);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.PerCharacter,
                    SecondTierItems = PopulatePerCharacterItems()
                }
            };
        }

        /// <summary>
        /// Character orders grouped by word, by line and by character, with separator items between
        /// the groups; separators carry no command.
        /// </summary>
        private ObservableCollection<SecondTierComboBoxFlyoutItem> PopulatePerCharacterItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByWord,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByWord);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByWordCenter,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByWordCenter);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByWordRandom,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByWordRandom);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByWordReverse,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByWordReverse);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLine,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLine);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLineCenter,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLineCenter);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLineRandom,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLineRandom);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLineReverse,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLineReverse);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLineTopToBottom,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLineTopToBottom);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByLineBottomToTop,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByLineBottomToTop);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharBy,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharBy);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByCenter,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByCenter);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByRandom,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByRandom);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CharByReverse,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        PerCharacterItemSelected(BehaviorCharacterOrderType.CharByReverse);
                    }, () => true)
                },
            };
        }

        /// <summary>
        /// The render type is set before the order is cleared, so the render write happens first.
        /// The order setter then only refreshes the header, because Unknown writes nothing.
        /// </summary>
        private void RenderCategoryItemSelected(BehaviorRenderType behaviorRenderType)
        {
            BehaviorRenderType = behaviorRenderType;
            BehaviorCharacterOrderType = BehaviorCharacterOrderType.Unknown;
        }

        /// <summary>
        /// PerCharacter is set before the order, so each writes its own attribute in that order. If
        /// PerCharacter is already current, only the order is written.
        /// </summary>
        private void PerCharacterItemSelected(BehaviorCharacterOrderType behaviorCharacterOrderType)
        {
            BehaviorRenderType = BehaviorRenderType.PerCharacter;
            BehaviorCharacterOrderType = behaviorCharacterOrderType;
        }

        /// <summary>
        /// Fills the movement flyout. Every first-tier item selects its own type, including those
        /// with submenus; the three ease groups also list specific curves as second-tier items.
        /// </summary>
        public void PopulateMovementComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Accelerating,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Accelerating);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInEaseOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.EaseInEaseOut);
                    }, () => true),
                    SecondTierItems = PopulateMovementEaseInOutItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseIn,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.EaseIn);
                    }, () => true),
                    SecondTierItems = PopulateMovementEaseInItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.EaseOut);
                    }, () => true),
                    SecondTierItems = PopulateMovementEaseOutItems()
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Linear,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Linear);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Random,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Random);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Stepping,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Stepping);
                    }, () => true),
                    SecondTierItems = null
                },
            };
        }
        
        /// <summary>
        /// Curves listed under EaseInEaseOut; each selection sets BehaviorMovementType directly.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInOutItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Bounce,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Bounce);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Circ,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Circ);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Cubic,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Cubic);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Exponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Exponential);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Quadratic,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Quadratic);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Quartic,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Quartic);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Quintic,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.Quintic);
                    }, () => true)
                }
            };
        }

        /// <summary>
        /// Curves listed under EaseIn, built the same way.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BackEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.BackEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BounceEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.BounceEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.CircEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.CircEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.ElasticEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.ElasticEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.ExponentialEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.ExponentialEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.QuadraticEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.QuadraticEaseIn);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.QuarticEaseIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.QuarticEaseIn);
                    }, () => true)
                }
            };
        }

        /// <summary>
        /// Curves listed under EaseOut, built the same way.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseOutItems()
        {
            return new ObservableCollection<SecondTierComboBoxFlyoutItem>
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BackEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.BackEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BounceEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.BounceEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.CircEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.CircEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.ElasticEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.ElasticEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.ExponentialEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.ExponentialEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.QuadraticEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.QuadraticEaseOut);
                    }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.QuarticEaseOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        MovementItemSelected(BehaviorMovementType.QuarticEaseOut);
                    }, () => true)
                }
            };
        }

        /// <summary>
        /// Shared by both tiers; every movement write goes through the BehaviorMovementType setter.
        /// </summary>
        private void MovementItemSelected(BehaviorMovementType behaviorMovementType)
        {
            BehaviorMovementType = behaviorMovementType;
        }

        /// <summary>
        /// Fills the direction flyout with four single-level choices.
        /// </summary>
        public void PopulateDirectionComboBox()
        {
            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.BottomLeft,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        DirectionItemSelected(BehaviorDirectionType.BottomLeft);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Out,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        DirectionItemSelected(BehaviorDirectionType.Out);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.In,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        DirectionItemSelected(BehaviorDirectionType.In);
                    }, () => true),
                    SecondTierItems = null
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.TopRight,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        DirectionItemSelected(BehaviorDirectionType.TopRight);
                    }, () => true),
                    SecondTierItems = null
                },
            };
        }

        private void DirectionItemSelected(BehaviorDirectionType behaviorDirectionType)
        {
            BehaviorDirectionType = behaviorDirectionType;
        }

        /// <summary>
        /// Builds style choices from the behavior library for this SubBehaviorType. When it yields
        /// null or no styles, the existing FirstTierItems is kept. After construction that is an
        /// empty list, so the header update and the flyout revert keep returning early.
        /// </summary>
        public void PopulateStyleComboBox()
        {
            var behaviorStyleList = _BehaviorSectionVM.PropertiesPanel.GetBehaviorLibrary(SubBehaviorType).GetBehaviorStyleTypes();
            if ( (null == behaviorStyleList) || (!behaviorStyleList.Any()) )
            {
                return;
            }

            FirstTierItems = new ObservableCollection<FirstTierComboBoxFlyoutItem>();
            // Each lambda captures its own item, so every command selects the style it was built
            // for.
            behaviorStyleList.ForEach(item =>
            {
                FirstTierItems.Add(new FirstTierComboBoxFlyoutItem
                {
                    BehaviorStyleType = item,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        StyleItemSelected(item);
                    }, () => true),
                    SecondTierItems = null
                });
            });
        }

        private void StyleItemSelected(BehaviorStyleType behaviorStyle)
        {
            BehaviorStyleType = behaviorStyle;
        }

        /// <summary>
        /// One top-level flyout entry. The Populate methods set exactly one of its four type
        /// properties, and the owner finds the flyout's kind by testing them in render, movement,
        /// direction, style order.
        /// </summary>
        public class FirstTierComboBoxFlyoutItem
        {
            public ICommand FirstTierItemSelectedCommand { get; set; }
            public ObservableCollection<SecondTierComboBoxFlyoutItem> SecondTierItems { get; set; }
            public BehaviorRenderType BehaviorRenderType { get; set; } = BehaviorRenderType.Unknown;
            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.Unknown;
            public BehaviorDirectionType BehaviorDirectionType { get; set; } = BehaviorDirectionType.Unknown;
            public BehaviorStyleType BehaviorStyleType { get; set; } = BehaviorStyleType.Unknown;

            /// <summary>
            /// Returns the text for the first non-Unknown type in that order; if none is set, it
            /// falls back to the style string.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    if (BehaviorRenderType != BehaviorRenderType.Unknown)
                    {
                        return BehaviorRenderType.BehaviorRenderTypeToString();
                    }
                    if (BehaviorMovementType != BehaviorMovementType.Unknown)
                    {
                        return BehaviorMovementType.BehaviorMovementTypeToMenuString();
                    }
                    if (BehaviorDirectionType != BehaviorDirectionType.Unknown)
                    {
                        return BehaviorDirectionType.BehaviorDirectionTypeToString();
                    }

                    return BehaviorStyleType.BehaviorStyleTypeToDisplayString();
                }
            }
        }

        /// <summary>
        /// Submenu entry: a character order, a movement curve, or a separator with neither set and
        /// no command.
        /// </summary>
        public class SecondTierComboBoxFlyoutItem
        {
            public ICommand SecondTierItemSelectedCommand { get; set; }
            public BehaviorCharacterOrderType BehaviorCharacterOrderType { get; set; } = BehaviorCharacterOrderType.Unknown;
            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.Unknown;
            public bool IsSeparator { get; set; }

            /// <summary>
            /// Character order wins when set; otherwise the movement menu string is used,
            /// separators included.
            /// </summary>
            public string DisplayName
            {
                get
                {
                    if (BehaviorCharacterOrderType != BehaviorCharacterOrderType.Unknown)
                    {
                        return BehaviorCharacterOrderType.BehaviorCharacterOrderTypeToString();
                    }

                    return BehaviorMovementType.BehaviorMovementTypeToMenuString();
                }
            }
        }

        /// <summary>
        /// Chooses the tool tip once, at construction. Attribute blocks switch on the attribute
        /// type. Parameter blocks fall to default and compare ParameterName exactly and
        /// case-sensitively. Combinations not listed, such as a Movement block for the Behaviors
        /// part, leave ToolTip null.
        /// </summary>
        private void LoadToolTip()
        {
            switch (BehaviorAttributeType)
            {
                case BehaviorAttributeType.Render:
                    ToolTip = Resources.IDS_BehaviorToolTip_Type;
                    break;
                case BehaviorAttributeType.LoopTime:
                    ToolTip = Resources.IDS_BehaviorToolTip_LoopTime;
                    break;
                case BehaviorAttributeType.Offset:
                    ToolTip = Resources.IDS_BehaviorToolTip_Offset;
                    break;
                case BehaviorAttributeType.Delay:
                    ToolTip = Resources.IDS_BehaviorToolTip_Delay;
                    break;
                case BehaviorAttributeType.LoopCount:
                    ToolTip = Resources.IDS_BehaviorToolTip_Loops;
                    break;
                case BehaviorAttributeType.Movement:
                    if (SubBehaviorType == SubBehaviorType.In)
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Movement_In;
                    }
                    else if (SubBehaviorType == SubBehaviorType.Out)
                    {
                        ToolTip = Resources.IDS_BehaviorToolTip_Movement_Out;
                    }
                    break;
                default:
                    // A movement parameter has a tool tip only for the Behaviors part; In and Out
                    // movement are covered by the Movement attribute case.
                    if (!string.IsNullOrEmpty(ParameterName) && ParameterName == "movement")
                    {
                        if (SubBehaviorType == SubBehaviorType.Behaviors)
                        {
                            ToolTip = Resources.IDS_BehaviorToolTip_Movement_During;
                        }
                    }
                    else if (!string.IsNullOrEmpty(ParameterName) && ParameterName == "direction")
                    {
                        // A direction parameter has tool tips only for the In and Out parts.
                        if (SubBehaviorType == SubBehaviorType.In)
                        {
                            ToolTip = Resources.IDS_BehaviorToolTip_Direction_In;
                        }
                        else if (SubBehaviorType == SubBehaviorType.Out)
                        {
                            ToolTip = Resources.IDS_BehaviorToolTip_Direction_Out;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// True between this object's StartControlEdit and EndControlEdit; read by
        /// ShouldFreezeHistoryForValueChange.
        /// </summary>
        private bool FocusReporterActive { get; set; }

        /// <summary>
        /// Hands out this object rather than the injected freezer, so edits opened by controls pass
        /// through the wrappers below and set FocusReporterActive.
        /// </summary>
        public IHistoryFreezer HistoryFreezer => this;

        /// <summary>
        /// Opens the outer edit on the injected freezer and marks it active. Without an owning
        /// section it does nothing, and the flag stays unchanged.
        /// </summary>
        public void StartControlEdit(FreezeType freezeType)
        {
            if (null == _BehaviorSectionVM) return;

            _historyFreezer.StartControlEdit(freezeType);
            FocusReporterActive = true;
        }

        /// <summary>
        /// Closes the edit, passing cancel through, and clears the flag so later value changes
        /// again open their own edits. Calls are not counted, so the first End clears the flag even
        /// after several Starts.
        /// </summary>
        public void EndControlEdit(FreezeType freezeType, bool cancel)
        {
            if (null == _BehaviorSectionVM) return;

            _historyFreezer.EndControlEdit(freezeType, cancel);
            FocusReporterActive = false;
        }
    }
}
