/*
 * Backs one editable row of a behavior section in the properties panel. The row is a slider
 * holding a value, a loops check box, or a two-tier flyout combo box for render type and character
 * order, movement, direction or style. User edits go through property setters into SetValues,
 * which converts units and forwards them through the owning BehaviorSectionViewModel's
 * PropertiesPanel to every behavior in its BehaviorIdList. The section's IsConstructing and
 * IsUpdating flags are shared state that lets the panel load model values into these properties
 * without writing them back. A Populate method fills FirstTierItems, and the first item's category
 * then decides how the header is built and which revert call is made.
 */
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Extensions;
using ParameterUnitType = InteropDependencies.Effects.ParameterUnitType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    public class BehaviorControlBlockViewModel : ViewModelBase, IControlCommandCombinerProvider
    {
        #region Fields
        /// <summary>
        /// Sentinel loop count meaning loop forever. IsChecked writes it to the Loops attribute
        /// when the box is checked, and SetAttributeValues uses it to leave such behaviors out of
        /// loop-count edits.
        /// </summary>
        private const double Loop_Forever_Value = -1;
        /// <summary>
        /// Together with Min_Duration, bounds the Duration mapping in SetAttributeValues: a slider
        /// percent of 0 maps to Max_Duration and 100 maps to Min_Duration, before scaling by the
        /// edit rate.
        /// </summary>
        private const double Max_Duration = 6;
        private const double Min_Duration = 0;

        /// <summary>
        /// Owning section. It supplies the IsConstructing and IsUpdating flags that suppress
        /// writes, the BehaviorIdList every edit targets, and the PropertiesPanel through which all
        /// changes and reverts go.
        /// </summary>
        private readonly BehaviorSectionViewModel _BehaviorSectionVM;
        /// <summary>
        /// Provides EditRate, the factor that turns Offset, Delay and Duration values into model
        /// units in SetAttributeValues.
        /// </summary>
        private readonly IProjectRatesProvider _projectRatesProvider;
        /// <summary>
        /// Used only in SetParameterValues, to obtain the effect property setter passed along with
        /// named parameter changes.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private double _MinValue;
        private double _MaxValue;

        /// <summary>
        /// Backing store for Value. It is written even while the section is constructing or
        /// updating, when SetValues drops the write, so the slider can show model values.
        /// </summary>
        private double _Value;
        private bool _Revertable;
        private bool _ShowSliderBlock;
        private bool _ShowCheckBoxBlock;
        private bool _ShowComboBoxWithFlyoutBlock;

        /// <summary>
        /// Current selections of the render and character-order flyout; their setters push them to
        /// the model and rebuild ComboBoxFlyoutHeader.
        /// </summary>
        private BehaviorRenderType _BehaviorRenderType;
        private BehaviorCharacterOrderType _BehaviorCharacterOrderType;

        /// <summary>
        /// Created lazily on first access by the command properties and then reused.
        /// </summary>
        private ICommand? _RevertValueCommand;
        private ICommand? _RevertComboFlyoutCommand;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Exposed through IControlCommandCombinerProvider; set once in the constructor.
        /// </summary>
        public IControlCommandCombiner ControlCommandCombiner { get;  }

        //the unit type that the parameter is representing
        public ParameterUnitType ParameterUnitType { get; set; } = ParameterUnitType.None;

        // the string format
        public string TextBoxStringFormat { get; set; } = NeverTranslateNS.NeverTranslateClass.NeverTranslate("{0}");

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Overload for attribute-based controls without a range: chains to the full constructor
        /// with an empty parameter name and MinValue and MaxValue of 0.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType,
            BehaviorSectionViewModel behaviorSectionVM, string name,
            bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock,
            IControlCommandCombiner controlCommandCombiner,IProjectRatesProvider projectRatesProvider,
            IGetPropertySetterProvider getPropertySetterProvider
            ) : this(subBehaviorType, behaviorAttributeType, string.Empty, behaviorSectionVM, name, 0, 0, showCheckBoxBlock, showSliderBlock,
                showCombBoxWithFlyoutBlock, controlCommandCombiner, projectRatesProvider, getPropertySetterProvider)
        {
        }

        /// <summary>
        /// Overload for attribute-based controls with a range. The parameter name is empty, so
        /// ParameterName-keyed calls such as RevertValue pass an empty string.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType,
            BehaviorSectionViewModel behaviorSectionVM, string name,double minValue, double maxValue,
            bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock,
            IControlCommandCombiner controlCommandCombiner,IProjectRatesProvider projectRatesProvider, 
            IGetPropertySetterProvider getPropertySetterProvider) : this(subBehaviorType, behaviorAttributeType, string.Empty, 
                behaviorSectionVM, name, minValue, maxValue, showCheckBoxBlock, showSliderBlock, showCombBoxWithFlyoutBlock,
                controlCommandCombiner, projectRatesProvider, getPropertySetterProvider)
        {
        }

        /// <summary>
        /// Overload for controls keyed by an effect parameter name. BehaviorAttributeType is set to
        /// TypeCount, which SetValues treats as the signal to write by name through
        /// SetParameterValues, and the range is 0 to 0.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName,
            BehaviorSectionViewModel behaviorSectionVM, string name,
            bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock,
            IControlCommandCombiner controlCommandCombiner, IProjectRatesProvider projectRatesProvider,
            IGetPropertySetterProvider getPropertySetterProvider) : this(subBehaviorType, 
                BehaviorAttributeType.TypeCount, parameterName, behaviorSectionVM, name, 0, 0, showCheckBoxBlock, showSliderBlock,
                showCombBoxWithFlyoutBlock, controlCommandCombiner, projectRatesProvider, getPropertySetterProvider)
        {
        }

        /// <summary>
        /// Same as the named-parameter overload above, but with an explicit slider range.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName,
            BehaviorSectionViewModel behaviorSectionVM, string name,double minValue, double maxValue,
            bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock,
            IControlCommandCombiner controlCommandCombiner,IProjectRatesProvider projectRatesProvider,
            IGetPropertySetterProvider getPropertySetterProvider ) : this(subBehaviorType, 
                BehaviorAttributeType.TypeCount, parameterName, behaviorSectionVM, name, minValue, maxValue, showCheckBoxBlock, showSliderBlock, 
                showCombBoxWithFlyoutBlock, controlCommandCombiner,projectRatesProvider, getPropertySetterProvider)
        {

        }

        /// <summary>
        /// Full constructor that every overload chains to. _BehaviorSectionVM is assigned before
        /// the Show* setters. SubBehaviorType, BehaviorAttributeType and ParameterName are assigned
        /// before LoadToolTip, which reads all three to pick the tooltip.
        /// </summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType,
            string parameterName, BehaviorSectionViewModel behaviorSectionVM, string name,
            double minValue, double maxValue, bool showCheckBoxBlock, bool showSliderBlock, bool showCombBoxWithFlyoutBlock,
            IControlCommandCombiner controlCommandCombiner,IProjectRatesProvider projectRatesProvider,
            IGetPropertySetterProvider getPropertySetterProvider
            )
        {
            ControlCommandCombiner = controlCommandCombiner;

            SubBehaviorType = subBehaviorType;
            BehaviorAttributeType = behaviorAttributeType;
            ParameterName = parameterName;
            _BehaviorSectionVM = behaviorSectionVM;
            ControlName = name;
            MinValue = minValue;
            MaxValue = maxValue;

            // Assigned through the setters, so each raises change notifications. Values are taken
            // as given and no combination of the three flags is rejected.
            ShowCheckBoxBlock = showCheckBoxBlock;
            ShowSliderBlock = showSliderBlock;
            ShowComboBoxWithFlyoutBlock = showCombBoxWithFlyoutBlock;
            // Only the Loops control snaps to ticks; every other control's slider moves freely.
            EnableSnapToTick = behaviorAttributeType == BehaviorAttributeType.Loops;   // for loops

            _projectRatesProvider = projectRatesProvider;
            _getPropertySetterProvider = getPropertySetterProvider;

            // Must run after the assignments above, since it switches on BehaviorAttributeType and
            // falls back to ParameterName and SubBehaviorType.
            LoadToolTip();

            
        }
        #endregion Constructors

        #region Public Properties
        public bool AlreadyUpdated { get; set; }
        /// <summary>
        /// Name of the effect parameter this control edits, empty for attribute controls. It is
        /// passed to reverts and to SetParameterValues, and compared with "movement" and
        /// "direction" in LoadToolTip.
        /// </summary>
        public string ParameterName { get; set; }

        public string? TextBoxTag { get; set; }

        /// <summary>
        /// Set once by LoadToolTip; stays null for any attribute type and parameter name it has no
        /// case for.
        /// </summary>
        public string? ToolTip { get; private set; }

        public SubBehaviorType SubBehaviorType { get; private set; }

        /// <summary>
        /// The model attribute the control edits; TypeCount marks a control that edits a named
        /// parameter instead.
        /// </summary>
        public BehaviorAttributeType BehaviorAttributeType { get; private set; }

        private string _ControlName = string.Empty;

        /// <summary>
        /// Three-state value for the loops check box. It starts false so the slider starts enabled.
        /// </summary>
        private bool? _IsChecked = false;

        private bool _SliderBlockEnabled = true;

        public List<string> ComboBoxList { get; } = new List<string>();

        private BehaviorStyleType _BehaviorStyleType = BehaviorStyleType.None;
        private string _ComboBoxFlyoutHeader = string.Empty;

        private BehaviorMovementType _BehaviorMovementType = BehaviorMovementType.None;
        private BehaviorDirectionType _BehaviorDirectionType = BehaviorDirectionType.None;
        #endregion Public Properties

        #region Commands

        #endregion Commands

        #region UI Properties
        /// <summary>
        /// Top level of the flyout, filled by one of the Populate methods. Each Populate method
        /// except the style one clears it first, and UpdateComboBoxFlyoutHeader and
        /// RevertComboBoxFlyout read the first item's category.
        /// </summary>
        public ObservableCollection<FirstTierComboBoxFlyoutItem> FirstTierItems { get; } = new ();

        /// <summary>
        /// Top-level flyout entry; the Populate methods set one of its four type properties.
        /// DisplayName checks them in the order render, movement, direction, style, so the first
        /// non-None one supplies the label.
        /// </summary>
        public class FirstTierComboBoxFlyoutItem
        {
            /// <summary>
            /// Bound to the entry's click. It is left null on the Selection render entry, which is
            /// used through its SecondTierItems.
            /// </summary>
            public ICommand? FirstTierItemSelectedCommand { get; set; }

            public string DisplayName
            {
                get
                {
                    if (BehaviorRenderType != BehaviorRenderType.None)
                    {
                        return EffectHelper.BehaviorRenderTypeToString(BehaviorRenderType);
                    }

                    if (BehaviorMovementType != BehaviorMovementType.None)
                    {
                        return EffectHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType);
                    }

                    if (BehaviorDirectionType != BehaviorDirectionType.None)
                    {
                        return EffectHelper.BehaviorDirectionTypeToString(BehaviorDirectionType);
                    }

                    // Fallback when no other type is set; this also covers an item whose style is
                    // None.
                    return EffectHelper.BehaviorStyleTypeToDisplayString(BehaviorStyleType);
                }
            }

            public BehaviorRenderType BehaviorRenderType { get; set; } = BehaviorRenderType.None;

            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.None;

            public BehaviorDirectionType BehaviorDirectionType { get; set; } = BehaviorDirectionType.None;

            public BehaviorStyleType BehaviorStyleType { get; set; } = BehaviorStyleType.None;

            /// <summary>
            /// Sub-menu entries. They are filled for the Selection render entry and for the
            /// EaseInOutExponential, EaseIn and EaseOut movement entries.
            /// </summary>
            public ObservableCollection<SecondTierComboBoxFlyoutItem> SecondTierItems { get; } = new ();
        }

        /// <summary>
        /// Sub-menu entry holding either a character order or a movement type, or acting as a
        /// separator with neither set.
        /// </summary>
        public class SecondTierComboBoxFlyoutItem
        {
            public ICommand? SecondTierItemSelectedCommand { get; set; }

            /// <summary>
            /// Separator entries carry no command and no type.
            /// </summary>
            public bool IsSeparator { get; set; }

            public string DisplayName
            {
                get
                {
                    // Character order takes priority. Movement items leave it at None, so they
                    // fall through to the movement label.
                    if (BehaviorCharacterOrderType != BehaviorCharacterOrderType.None)
                    {
                        return EffectHelper.BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType);
                    }

                    return EffectHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType);
                }
            }

            public BehaviorCharacterOrderType BehaviorCharacterOrderType { get; set; } = BehaviorCharacterOrderType.None;

            public BehaviorMovementType BehaviorMovementType { get; set; } = BehaviorMovementType.None;
        }
        #endregion UI Properties

        #region Public Methods

        /// <summary>
        /// Compares two numbers as the text box would show them, so changes smaller than the
        /// display precision are ignored. Example: with a TextBoxStringFormat of "{0:F1}", 1.04 and
        /// 1.01 both format as "1.0" and count as equal; with the default "{0}", only values that
        /// print identically match. Formatting uses the current culture.
        /// </summary>
        private bool ValuesCloseEnough(double value1, double value2)
        {
            string string1 = string.Format(TextBoxStringFormat, value1);
            string string2 = string.Format(TextBoxStringFormat, value2);

            return string1 == string2;
        }

        /// <summary>
        /// Slider value in display units. Conversion to model units happens later, in
        /// SetParameterValues or SetAttributeValues.
        /// </summary>
        public double Value
        {
            get => _Value;
            set
            {
                // Skips redundant updates, which also stops a model refresh that sets the same
                // displayed value from writing it back.
                if (ValuesCloseEnough(_Value, value))
                    return;

                _Value = value;

                // Writes before notifying. SetValues drops the write while the section is
                // constructing or updating or while the slider is disabled, but _Value and the
                // notification still change.
                SetValues(_Value, BehaviorAttributeType);

                OnPropertyChanged(nameof(Value));
            }
        }

        public bool Revertable
        {
            get => _Revertable;
            set => SetProperty(ref _Revertable, value);
        }

        /// <summary>
        /// Slider bounds as given to the constructor; Value is not clamped to them in this class.
        /// </summary>
        public double MinValue
        {
            get => _MinValue;
            set => SetProperty(ref _MinValue, value);
        }

        public double MaxValue
        {
            get => _MaxValue;
            set => SetProperty(ref _MaxValue, value);
        }

        public string ControlName
        {
            get => _ControlName;
            set => SetProperty(ref _ControlName, value);
        }

        public bool EnableSnapToTick { get; set; }

        /// <summary>
        /// Fine step for the slider; stays 0 unless the creator of the control assigns it.
        /// </summary>
        public double StepAmount { get; set; }

        /// <summary>
        /// Coarse step of ten fine steps: a StepAmount of 0.5 gives 5.
        /// </summary>
        public double ShiftStepAmount => 10 * StepAmount;

        /// <summary>
        /// Loops check box. Checking it writes the loop-forever sentinel to every behavior in the
        /// section and disables the slider; unchecking writes the current slider Value back and
        /// re-enables the slider.
        /// </summary>
        public bool? IsChecked
        {
            get => _IsChecked;
            set
            {
                if (_IsChecked == value)
                    return;

                _IsChecked = value;

                // Lifted negation: true gives false and false gives true, while null stays null
                // and falls back to true. So only a definite check disables the slider.
                SliderBlockEnabled = !_IsChecked ?? true;

                // ?? binds tighter than ?:, so this reads (_IsChecked ?? false) ? -1 : Value; null
                // is treated as unchecked.
                double val = _IsChecked ?? false ? Loop_Forever_Value : Value;

                if (!_BehaviorSectionVM.IsConstructing && !_BehaviorSectionVM.IsUpdating)  // during constructing or update, value has already been changed
                {
                    // Goes straight to the panel instead of through SetValues. When checking,
                    // SetValues would return because SliderBlockEnabled has just become false.
                    // When unchecking, SetAttributeValues would filter out exactly the behaviors
                    // still at -1. The target is fixed to the During sub-behavior and the Loops
                    // attribute, whatever this control's own types are.
                    _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValues(_BehaviorSectionVM.BehaviorIdList,
                        SubBehaviorType.During, BehaviorAttributeType.Loops, val);
                }

                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Each of the three Show* setters raises notifications for the other two when it changes,
        /// so bindings that combine them re-read all three. Nothing forces only one to be true.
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
        /// False while the loops box is checked. SetValues refuses to write while it is false,
        /// which blocks flyout edits on this control as well as slider edits.
        /// </summary>
        public bool SliderBlockEnabled
        {
            get => _SliderBlockEnabled;
            set => SetProperty(ref _SliderBlockEnabled, value);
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

        /// <summary>
        /// Style flyout selection. While the section is constructing or updating, the value is only
        /// stored and shown in the header. Otherwise it is stored and, unless None, applied through
        /// SetBehaviorStyle; that path does not rebuild the header itself.
        /// </summary>
        public BehaviorStyleType BehaviorStyleType
        {
            get => _BehaviorStyleType;
            set
            {
                // Prevent the selection from being reset to default when re-selecting the same item
                if (_BehaviorStyleType == value && value != BehaviorStyleType.None)
                {
                    return;
                }

                // During load or refresh the header mirrors the model value, including None, which
                // UpdateComboBoxFlyoutHeader shows as "-".
                if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating)
                {
                    _BehaviorStyleType = value;
                    UpdateComboBoxFlyoutHeader();
                    return;
                }

                _BehaviorStyleType = value;

                // Prevent blanking out the header
                if (_BehaviorStyleType == BehaviorStyleType.None)
                    return;

                SetBehaviorStyle(_BehaviorStyleType);
            }
        }

        /// <summary>
        /// Text shown on the closed flyout button; in this class only UpdateComboBoxFlyoutHeader
        /// writes it.
        /// </summary>
        public string ComboBoxFlyoutHeader
        {
            get => _ComboBoxFlyoutHeader;
            set => SetProperty(ref _ComboBoxFlyoutHeader, value);
        }

        /// <summary>
        /// Render selection. Unlike Value, the flyout setters raise no change notification for
        /// themselves; the view sees the change through ComboBoxFlyoutHeader.
        /// </summary>
        public BehaviorRenderType BehaviorRenderType
        {
            get => _BehaviorRenderType;
            set
            {
                if (_BehaviorRenderType == value)
                    return;

                _BehaviorRenderType = value;

                // Rendering across the whole effect resets the per-character options
                if (_BehaviorRenderType == BehaviorRenderType.RenderAcrossWholeEffect)
                {
                    // Goes through the BehaviorCharacterOrderType setter, which rebuilds the
                    // header and returns before writing because the new value is None.
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.None;
                }

                UpdateComboBoxFlyoutHeader();

                // None is stored and shown, but never sent to the model.
                if (_BehaviorRenderType == BehaviorRenderType.None)
                    return;

                // Sent through SetValues, which chooses SetParameterValues or SetAttributeValues
                // from this control's own BehaviorAttributeType rather than from the RenderType
                // argument. RenderType reaches the attribute path only when the control's
                // attribute type is not TypeCount.
                SetValues((int)_BehaviorRenderType, BehaviorAttributeType.RenderType);
            }
        }

        /// <summary>
        /// Per-character order selection. It follows the same store, header, skip-None and write
        /// sequence as the render setter, targeting PerCharOrderType.
        /// </summary>
        public BehaviorCharacterOrderType BehaviorCharacterOrderType
        {
            get => _BehaviorCharacterOrderType;
            set
            {
                if (_BehaviorCharacterOrderType == value)
                    return;

                _BehaviorCharacterOrderType = value;

                UpdateComboBoxFlyoutHeader();

                if (_BehaviorCharacterOrderType == BehaviorCharacterOrderType.None)
                    return;

                SetValues((int)_BehaviorCharacterOrderType, BehaviorAttributeType.PerCharOrderType);
            }
        }

        /// <summary>
        /// Movement selection, shared by first-tier and second-tier movement entries.
        /// </summary>
        public BehaviorMovementType BehaviorMovementType
        {
            get => _BehaviorMovementType;
            set
            {
                if (_BehaviorMovementType == value)
                    return;

                _BehaviorMovementType = value;

                UpdateComboBoxFlyoutHeader();

                if (_BehaviorMovementType == BehaviorMovementType.None)
                    return;

                // Alignment attribute might have different values compared to movement - set to the appropriate value explicitly
                if (BehaviorAttributeType == BehaviorAttributeType.Alignment)
                {
                    SetValues((int)_BehaviorMovementType, BehaviorAttributeType);
                }
                else
                {
                    // TypeCount matches how SetValues routes named-parameter controls. They go to
                    // SetParameterValues, which writes under ParameterName and does not use the
                    // attribute argument.
                    SetValues((int)_BehaviorMovementType, BehaviorAttributeType.TypeCount);
                }
            }
        }

        /// <summary>
        /// Direction selection; written under ParameterName in the same way as non-Alignment
        /// movement.
        /// </summary>
        public BehaviorDirectionType BehaviorDirectionType
        {
            get => _BehaviorDirectionType;
            set
            {
                if (_BehaviorDirectionType == value)
                    return;

                _BehaviorDirectionType = value;

                UpdateComboBoxFlyoutHeader();

                if (_BehaviorDirectionType == BehaviorDirectionType.None)
                    return;

                SetValues((int)_BehaviorDirectionType, BehaviorAttributeType.TypeCount);
            }
        }

        /// <summary>
        /// Both commands are created on first read and can always execute.
        /// </summary>
        public ICommand RevertValueCommand => _RevertValueCommand ??= new RelayCommand(() => { RevertValue(); }, () => true);
        public ICommand RevertComboFlyoutCommand => _RevertComboFlyoutCommand ??= new RelayCommand(() => { RevertComboBoxFlyout(); }, () => true);

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Asks the panel to restore this control's value on every behavior in the section. The
        /// value is identified by attribute type, sub-behavior type and parameter name.
        /// </summary>
        public void RevertValue()
        {
            if (_BehaviorSectionVM == null)
                return;

            _BehaviorSectionVM.PropertiesPanel
                .RevertBehaviorValues(_BehaviorSectionVM.BehaviorIdList, BehaviorAttributeType, SubBehaviorType, ParameterName);
        }

        /// <summary>
        /// Reverts the flyout setting. The category comes from the first item of FirstTierItems, so
        /// it reflects whichever Populate method ran last; with no items nothing happens. The
        /// checks run render, movement, direction, style and stop at the first match.
        /// </summary>
        public void RevertComboBoxFlyout()
        {
            if (FirstTierItems == null || !FirstTierItems.Any())
                return;

            var firstTierItem = FirstTierItems.First();

            // Render category
            if (firstTierItem.BehaviorRenderType != BehaviorRenderType.None)
            {
                _BehaviorSectionVM.PropertiesPanel.RevertBehaviorRenderType(_BehaviorSectionVM.BehaviorIdList, BehaviorAttributeType, SubBehaviorType);

                return;
            }

            // Movement 
            if (firstTierItem.BehaviorMovementType != BehaviorMovementType.None)
            {
                _BehaviorSectionVM.PropertiesPanel.RevertBehaviorMovement(_BehaviorSectionVM.BehaviorIdList, BehaviorAttributeType,
                    ParameterName, SubBehaviorType);

                return;
            }

            // Direction
            if (firstTierItem.BehaviorDirectionType != BehaviorDirectionType.None)
            {
                _BehaviorSectionVM.PropertiesPanel.RevertBehaviorDirection(_BehaviorSectionVM.BehaviorIdList,
                    ParameterName, SubBehaviorType);

                return;
            }

            // Style
            if (firstTierItem.BehaviorStyleType != BehaviorStyleType.None)
            {
                _BehaviorSectionVM.PropertiesPanel.RevertBehaviorStyle(_BehaviorSectionVM.BehaviorIdList, SubBehaviorType);
            }
        }

        /// <summary>
        /// Single write gate for slider and flyout changes. Nothing is written when there is no
        /// section, while the section is constructing or updating (values then come from the
        /// model), or while the loops box has disabled the slider.
        /// </summary>
        private void SetValues(double value, BehaviorAttributeType behaviorAttributeType)
        {
            if (_BehaviorSectionVM == null)
                return;

            if (_BehaviorSectionVM.IsConstructing || _BehaviorSectionVM.IsUpdating || !SliderBlockEnabled)
                return;
                
            // Effect parameter values (non-timing, non-attribute) are tracked by name rather than an enum
            if (BehaviorAttributeType == BehaviorAttributeType.TypeCount)
            {
                // The route is chosen by this control's BehaviorAttributeType property, so the
                // behaviorAttributeType argument only matters on the attribute path.
                SetParameterValues(_BehaviorSectionVM.BehaviorIdList, value);
            }
            else
            { 
                SetAttributeValues(_BehaviorSectionVM.BehaviorIdList, value, behaviorAttributeType);
            }
        }

        /// <summary>
        /// Converts a display value to model units according to ParameterUnitType, then writes it
        /// under ParameterName. Example: Percent 50 becomes 0.5, and Angle 90 becomes 90·π/180 ≈
        /// 1.5708. Other unit types pass through unchanged.
        /// </summary>
        private void SetParameterValues(IEnumerable<ObjectId> behaviorIds, double value)
        {
            // We store percent values as 0.0-1.0 internally, so convert from percentage here
            if (ParameterUnitType == ParameterUnitType.Percent)
            {
                value /= 100;
            }
            // kept the angle value in radians as 0 to 2pi
            else if (ParameterUnitType == ParameterUnitType.Angle)
            {
                value = (value * Math.PI / 180);
            }
          
            // Also hands the panel the effect-category property setter from the provider.
            _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorDoublePropertyValues(behaviorIds, SubBehaviorType,
                ParameterName, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }

        /// <summary>
        /// Converts an attribute value and writes it to the section's behaviors. For Loops, the ID
        /// list is filtered lazily to drop behaviors whose current loop count is -1, so a slider
        /// change never overrides loop forever. The filter runs when the panel enumerates the IDs.
        /// </summary>
        private void SetAttributeValues(IEnumerable<ObjectId> behaviorIds, double value, BehaviorAttributeType behaviorAttributeType)
        {
            // behaviors that loop forever keep their loop count
            behaviorIds = behaviorIds.Where(behaviorId => behaviorAttributeType != BehaviorAttributeType.Loops ||
                _BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(behaviorId, SubBehaviorType, behaviorAttributeType) != Loop_Forever_Value);

            // timing attributes need to multiply the value by the project rate when setwing on the model
            if (behaviorAttributeType == BehaviorAttributeType.Offset ||
                behaviorAttributeType == BehaviorAttributeType.Delay)
            {
                // Example: a value of 2 at an EditRate of 30 becomes 60.
                value *= _projectRatesProvider.EditRate;
            }
            else if (behaviorAttributeType == BehaviorAttributeType.Duration)
            {
                // The percent is inverted, mapped onto 0 to 6 and then scaled. With an EditRate of
                // 30, 0 gives 6·30 = 180, 50 gives (1 − 0.5)·6·30 = 90, and 100 gives 0. Higher
                // slider values therefore mean shorter durations.
                value = (Min_Duration + (1 - value / 100) * (Max_Duration)) * _projectRatesProvider.EditRate;
            }
            else if (behaviorAttributeType == BehaviorAttributeType.Velocity)
            {
                // Velocity is a percent: 75 becomes 0.75.
                value /= 100;
            }

            // Other attributes, including Loops, RenderType and PerCharOrderType, are passed on
            // unconverted.
            _BehaviorSectionVM.PropertiesPanel.ChangeBehaviorAttributeValues(behaviorIds, SubBehaviorType, behaviorAttributeType, value);
        }

        /// <summary>
        /// Replaces the sub-behaviors of this control's sub-behavior type with the chosen style on
        /// every behavior in the section, then has the section rebuild that tab. Does nothing while
        /// the section is constructing. The updating case is already handled by the
        /// BehaviorStyleType setter before this method is reached.
        /// </summary>
        private void SetBehaviorStyle(BehaviorStyleType styleType)
        {
            if (_BehaviorSectionVM == null)
            {
                return;
            }

            if (_BehaviorSectionVM.IsConstructing)
            {
                // When constructing the panel we don't want to actually update the value, just the UI display
                return;
            }

            // Only applicable to enter/exit behaviors - we reset the current behavior here, as the SubBehaviors dictate the whole behavior
            if (BehaviorAttributeType == BehaviorAttributeType.Type)
            {
                // The style is converted to its model string form for the panel.
                _BehaviorSectionVM.PropertiesPanel.ChangeSubBehaviors(_BehaviorSectionVM.BehaviorIdList, SubBehaviorType,
                    EffectHelper.BehaviorStyleTypeToModelString(styleType));

                // The tab is rebuilt after the model change so that it reflects the new
                // sub-behaviors.
                _BehaviorSectionVM.RefreshTab(SubBehaviorType);
            }
        }

        /// <summary>
        /// Rebuilds ComboBoxFlyoutHeader from the current selections. The category shown depends on
        /// the first flyout item, not on which property was set, so a render flyout shows render
        /// and character order even when called from the movement setter. Empty results show "-".
        /// Does nothing before any item has been populated, so setters called earlier leave the
        /// header unchanged.
        /// </summary>
        private void UpdateComboBoxFlyoutHeader()
        {
            if (FirstTierItems == null || !FirstTierItems.Any())
                return;

            var styleBuilder = new StringBuilder();

            string header;

            // Rendering
            if (FirstTierItems.First().BehaviorRenderType != BehaviorRenderType.None)
            {
                styleBuilder.Append(EffectHelper.BehaviorRenderTypeToString(BehaviorRenderType));

                string perCharacterString = EffectHelper.BehaviorCharacterOrderTypeToString(BehaviorCharacterOrderType);

                // Example: a render label "A" and a character order label "B" give "A - B". If the
                // order converts to an empty string, the header is just "A".
                header = string.IsNullOrEmpty(perCharacterString)
                    ? styleBuilder.ToString()
                    : styleBuilder.Append(NeverTranslateNS.NeverTranslateClass.NeverTranslate(" - ") + perCharacterString).ToString();
            }
            // Movement
            else if (FirstTierItems.First().BehaviorMovementType != BehaviorMovementType.None)
            {
                styleBuilder.Append(EffectHelper.BehaviorMovementTypeToMenuString(BehaviorMovementType));

                string movementString = EffectHelper.BehaviorMovementTypeToHeaderString(BehaviorMovementType);

                // Here the extra text goes in front: a header string "H" and a menu label "M" give
                // "H - M", or just "M" when the header string is empty.
                header = string.IsNullOrEmpty(movementString)
                    ? styleBuilder.ToString()
                    : styleBuilder.Insert(0, movementString + NeverTranslateNS.NeverTranslateClass.NeverTranslate(" - ")).ToString();
            }
            // Direction
            else if (FirstTierItems.First().BehaviorDirectionType != BehaviorDirectionType.None)
            {
                header = EffectHelper.BehaviorDirectionTypeToString(BehaviorDirectionType);
            }
            // Style
            else if (FirstTierItems.First().BehaviorStyleType != BehaviorStyleType.None)
            {
                header = EffectHelper.BehaviorStyleTypeToDisplayString(BehaviorStyleType);
            }
            else
            {
                header = string.Empty;
            }

            // Fallback marker for an empty header.
            ComboBoxFlyoutHeader = string.IsNullOrEmpty(header) ? NeverTranslateNS.NeverTranslateClass.NeverTranslate("-") : header;
        }

        /// <summary>
        /// Fills the flyout with two render entries. The whole-effect entry applies directly. The
        /// selection entry offers the per-character orders beneath it, and each of those also sets
        /// the render type to Selection.
        /// </summary>
        public void PopulateTypeAndCharacterOrderComboBox()
        {
            FirstTierItems.Clear();

            var renderItems = new[]
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.RenderAcrossWholeEffect,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    {
                        RenderCategoryItemSelected(BehaviorRenderType.RenderAcrossWholeEffect);
                    }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorRenderType = BehaviorRenderType.Selection,
                }
            };

            // Last() is the Selection entry, the only one with sub-items.
            renderItems.Last().SecondTierItems.AddRange(PopulatePerCharacterItems());

            FirstTierItems.AddRange(renderItems);
        }

        /// <summary>
        /// Builds the per-character order sub-menu: sixteen orders in four groups, split by three
        /// separator entries. Each call creates a new collection and new commands.
        /// </summary>
        private ObservableCollection<SecondTierComboBoxFlyoutItem> PopulatePerCharacterItems()
        {
            return new ()
            {
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.TwoAtATimeDownstage,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.TwoAtATimeDownstage); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.TwoAtATimeUpstage,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.TwoAtATimeUpstage); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.LeftToRight,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.LeftToRight); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.RightToLeft,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.RightToLeft); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.SideOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.SideOut); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.SideIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() => 
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.SideIn); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.DownUp,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.DownUp); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.UpDown,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.UpDown); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.BottomUp,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.BottomUp); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.TopDown,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.TopDown); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.CenterOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.CenterOut); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.OutsideIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.OutsideIn); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.VerticalCenterOut,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.VerticalCenterOut); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.VerticalOutsideIn,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.VerticalOutsideIn); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    IsSeparator = true
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.Alphabetical,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.Alphabetical); }, () => true)
                },
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorCharacterOrderType = BehaviorCharacterOrderType.ReverseAlphabetical,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { PerCharacterItemSelected(BehaviorCharacterOrderType.ReverseAlphabetical); }, () => true)
                }
            };
        }

        /// <summary>
        /// Choosing whole-effect rendering clears the order. The render setter already clears it
        /// when switching to RenderAcrossWholeEffect. The second line matters when render already
        /// had that value, because the setter then returns early without clearing.
        /// </summary>
        private void RenderCategoryItemSelected(BehaviorRenderType behaviorRenderType)
        {
            BehaviorRenderType = behaviorRenderType;
            BehaviorCharacterOrderType = BehaviorCharacterOrderType.None;
        }

        /// <summary>
        /// Render type is set first, so a switch from whole-effect to selection writes RenderType
        /// before PerCharOrderType. If render is already Selection, the first assignment is a no-op
        /// and only the order is written.
        /// </summary>
        private void PerCharacterItemSelected(BehaviorCharacterOrderType behaviorCharacterOrderType)
        {
            BehaviorRenderType = BehaviorRenderType.Selection;
            BehaviorCharacterOrderType = behaviorCharacterOrderType;
        }

        /// <summary>
        /// Fills the flyout with seven movement entries; EaseInOutExponential, EaseIn and EaseOut
        /// also get sub-menus of variants. The parent entries keep their own commands, so they can
        /// be picked directly as well as through their variants.
        /// </summary>
        public void PopulateMovementComboBox()
        {
            FirstTierItems.Clear();

            var movementItems = new[]
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.Linear,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.Linear); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInOutExponential,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInOutExponential); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseIn,
                    FirstTierItemSelectedCommand = new RelayCommand(() => 
                        { MovementItemSelected(BehaviorMovementType.EaseIn); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() => 
                        { MovementItemSelected(BehaviorMovementType.EaseOut); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BoundIn,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.BoundIn); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BoundOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.BoundOut); }, () => true)
                }, 
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.BoundInAndOut,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                    { MovementItemSelected(BehaviorMovementType.BoundInAndOut); }, () => true)
                }
            };

            // Add second tier items
            foreach (var movement in movementItems.Where(firstTierComboBoxFlyoutItem =>
                firstTierComboBoxFlyoutItem.BehaviorMovementType == BehaviorMovementType.EaseInOutExponential))
            {
                // Each Where matches exactly one entry of the array above, so each sub-list is
                // attached once.
                movement.SecondTierItems.AddRange(PopulateMovementEaseInOutItems());
            }

            foreach (var movement in movementItems.Where(firstTierComboBoxFlyoutItem =>
                firstTierComboBoxFlyoutItem.BehaviorMovementType == BehaviorMovementType.EaseIn))
            {
                movement.SecondTierItems.AddRange(PopulateMovementEaseInItems());
            }

            foreach (var movement in movementItems.Where(firstTierComboBoxFlyoutItem =>
                         firstTierComboBoxFlyoutItem.BehaviorMovementType == BehaviorMovementType.EaseOut))
            {
                movement.SecondTierItems.AddRange(PopulateMovementEaseOutItems());
            }

            FirstTierItems.AddRange(movementItems);
        }

        /// <summary>
        /// Variants for the EaseInOutExponential entry; each one writes its own movement type
        /// through MovementItemSelected.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInOutItems()
        {
            return new ()
            {
                // Ease In Out - Gentle first,then Gentle
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInGentle,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInGentle); }, () => true)
                },
                // Ease In Out - Gentle first,then Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInGentleExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInGentleExponential); }, () => true)
                },
                // Ease In Out - Gentle first,then Linear
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInGentleLinear,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInGentleLinear); }, () => true)
                },
                // Ease In Out - Exponentialfirst,then Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInExponential); }, () => true)
                },
                // Ease In Out - Exponentialfirst,then Linear
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInExponentialLinear,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInExponentialLinear); }, () => true)
                },
                // Ease In Out - Linear first,then Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInLinear,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInLinear); }, () => true)
                },
                // Ease In Out - Smooth
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutInSmooth,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutInSmooth); }, () => true)
                }
            };
        }

        /// <summary>
        /// Variants for the EaseIn entry, routed through MovementItemSelected like the others.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseInItems()
        {
            return new ()
            {
                // Ease In - Addup
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInAddup,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInAddup); }, () => true)
                },
                // Ease In - Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInExponential); }, () => true)
                },
                // Ease In - Extreme Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInExtremeExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInExtremeExponential); }, () => true)
                },
                // Ease In - Gentle
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInGentle,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInGentle); }, () => true)
                },
                // Ease In - Linear
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInLinear,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInLinear); }, () => true)
                },
                // Ease In - Log
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInLog,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInLog); }, () => true)
                },
                // Ease In - Smooth
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseInSmooth,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseInSmooth); }, () => true)
                }
            };
        }

        /// <summary>
        /// Variants for the EaseOut entry, routed through MovementItemSelected like the others.
        /// </summary>
        public ObservableCollection<SecondTierComboBoxFlyoutItem> PopulateMovementEaseOutItems()
        {
            return new ()
            {
                // Ease Out - Bridge
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutBridge,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutBridge); }, () => true)
                },
                // Ease Out - Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutExponential); }, () => true)
                },
                // Ease Out - Extreme Exponential
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutExtremeExponential,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutExtremeExponential); }, () => true)
                },
                // Ease Out - Gentle
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutGentle,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutGentle); }, () => true)
                },
                // Ease Out - Line
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutLine,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutLine); }, () => true)
                },
                // Ease Out - Linear
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutLinear,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutLinear); }, () => true)
                },
                // Ease Out - Smooth
                new SecondTierComboBoxFlyoutItem
                {
                    BehaviorMovementType = BehaviorMovementType.EaseOutSmooth,
                    SecondTierItemSelectedCommand = new RelayCommand(() =>
                        { MovementItemSelected(BehaviorMovementType.EaseOutSmooth); }, () => true)
                }
            };
        }

        /// <summary>
        /// Single target for all movement commands, first tier or second tier. The setter ignores
        /// re-selecting the current value.
        /// </summary>
        private void MovementItemSelected(BehaviorMovementType behaviorMovementType)
        {
            BehaviorMovementType = behaviorMovementType;
        }

        /// <summary>
        /// Fills the flyout with four direction entries, replacing whatever was there.
        /// </summary>
        public void PopulateDirectionComboBox()
        {
            FirstTierItems.Clear();

            FirstTierItems.AddRange(new []
            {
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Left,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { DirectionItemSelected(BehaviorDirectionType.Left); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Right,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { DirectionItemSelected(BehaviorDirectionType.Right); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Up,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { DirectionItemSelected(BehaviorDirectionType.Up); }, () => true)
                },
                new FirstTierComboBoxFlyoutItem
                {
                    BehaviorDirectionType = BehaviorDirectionType.Down,
                    FirstTierItemSelectedCommand = new RelayCommand(() =>
                        { DirectionItemSelected(BehaviorDirectionType.Down); }, () => true)
                }
            });
        }

        private void DirectionItemSelected(BehaviorDirectionType behaviorDirectionType)
        {
            BehaviorDirectionType = behaviorDirectionType;
        }

        /// <summary>
        /// Fills the flyout with the styles that the panel's behavior library for this sub-behavior
        /// type offers. When the list is null or empty it returns before clearing, so earlier items
        /// stay.
        /// </summary>
        public void PopulateStyleComboBox()
        {
            var styleTypes = EffectHelper.GetBehaviorStyleTypes(_BehaviorSectionVM.PropertiesPanel.GetBehaviorLibrary(SubBehaviorType));

            if (styleTypes == null || !styleTypes.Any())
                return;

            FirstTierItems.Clear();

            // The lambda parameter item is a separate variable for each element, so each command
            // keeps its own style.
            styleTypes.ForEach(item => FirstTierItems.Add(new FirstTierComboBoxFlyoutItem
            {
                BehaviorStyleType = item,
                FirstTierItemSelectedCommand = new RelayCommand(() => { StyleItemSelected(item); }, () => true)
            }));
        }

        /// <summary>
        /// Goes through the setter, which applies the style unless it is already selected.
        /// </summary>
        private void StyleItemSelected(BehaviorStyleType behaviorStyle)
        {
            BehaviorStyleType = behaviorStyle;
        }

        /// <summary>
        /// Picks the tooltip once, from BehaviorAttributeType and, for named parameters, from
        /// ParameterName and SubBehaviorType. Combinations without a case leave ToolTip null.
        /// </summary>
        private void LoadToolTip()
        {
            switch (BehaviorAttributeType)
            {
                case BehaviorAttributeType.RenderType:
                    {
                        ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Type;
                        break;
                    }
                case BehaviorAttributeType.LoopTime:
                    {
                        ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_LoopTime;
                        break;
                    }
                case BehaviorAttributeType.Offset:
                    {
                        ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Offset;
                        break;
                    }
                case BehaviorAttributeType.Delay:
                    {
                        ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Delay;
                        break;
                    }
                case BehaviorAttributeType.Loops:
                    {
                        ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Loops;
                        break;
                    }
                // Only Enter and Exit have a tooltip here; During leaves it null.
                case BehaviorAttributeType.Alignment:
                    {
                        if (SubBehaviorType == SubBehaviorType.Enter)
                        {
                            ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Movement_In;
                        }
                        else if (SubBehaviorType == SubBehaviorType.Exit)
                        {
                            ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Movement_Out;
                        }
                        break;
                    }
                // Covers named-parameter controls and any attribute not listed above. "movement"
                // has a tooltip only for During, and "direction" only for Enter and Exit.
                default:
                    {
                        if (!string.IsNullOrEmpty(ParameterName) && ParameterName == "movement")
                        {
                            if (SubBehaviorType == SubBehaviorType.During)
                            {
                                ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Movement_During;
                            }
                        }
                        else if (!string.IsNullOrEmpty(ParameterName) && ParameterName == "direction")
                        {
                            if (SubBehaviorType == SubBehaviorType.Enter)
                            {
                                ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Direction_In;
                            }
                            else if (SubBehaviorType == SubBehaviorType.Exit)
                            {
                                ToolTip = WPFElementsRes.Properties.Resources.IDS_BehaviorToolTip_Direction_Out;
                            }
                        }
                        break;
                    }
            }
        }
        #endregion Private Methods
    }
}
