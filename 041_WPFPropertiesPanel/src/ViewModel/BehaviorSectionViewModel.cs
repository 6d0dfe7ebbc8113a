using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.Helpers;
using WPFSharedFiles.DataTypes;
using System.Windows;
using WPFCommonFiles.AttachedProperties;
using WPFPropertiesPanel.Presets;
using EffectType = InteropDependencies.Effects.EffectType;
using FreezeType = InteropDependencies.Project.FreezeType;
using ParameterUnitType = InteropDependencies.Effects.ParameterUnitType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Section view model for one behavior type; it holds the In, During and Out control blocks and
    /// reverts them as one undoable edit.
    /// </summary>
    public class BehaviorSectionViewModel: ViewModelBase, IHistoryFreezerProvider
    {
        #region Events
        public event EventHandler<RefreshBehaviorsTabEventArgs> RefreshTabEvent;
        public event EventHandler<UpdateBehaviorPropertiesEventArgs> UpdatePropertiesEvent;
        #endregion

        #region const

        /// <summary>
        /// The maximum duration, in seconds.
        /// </summary>
        private const double Max_Duration = 6.0;

        /// <summary>
        /// Lower bound of the amplitude cycle range in seconds; with Max_Duration it maps a cycle
        /// length onto a 0 to 100 percent scale.
        /// </summary>
        private const double Min_Duration = 0.0;

        #endregion const

        #region Params

        //Name of effect parameters in affects
        public const string DirectionParameterName = "direction";
        public const string MovementParameterName = "movement";

        #endregion Params

        #region Control values

        private bool _Revertable;

        #endregion Control values

        #region commands

        private ICommand _RevertCommand;

        #endregion commands

        #region Dependency Injection

        private readonly IHistoryFreezer _historyFreezer;
        /// <summary>
        /// Count of selected behaviors per effect type, passed in by the caller and read by
        /// PanelTypeSelectedTotal.
        /// </summary>
        private readonly Dictionary<EffectType, int> _behaviorsSelectedTotal;

        public IProjectEditRateProvider ProjectEditRateProvider { get; private set; }

        public IGetPropertySetterProvider GetPropertySetterProvider { get; private set; }

        public Effects.IEffectModifier EffectModifier { get; set; }

        public Presets.IPresetableEffectViewModel PresetableEffectViewModel { get; }

        #endregion Dependency Injection

        /// <summary>
        /// Shown in place of a loop count of -1, which the view cannot display as a number.
        /// </summary>
        public double PrevLoopDisplayValue { get; set; } = 1.0;

        public BehaviorSectionViewModel(
            IPropertiesPanel propertiesPanel,
            Effects.IEffectModifier effectModifier, 
            ObjectId behaviorId, 
            IHistoryFreezer historyFreezer,
            IProjectEditRateProvider projectEditRateProvider, 
            IGetPropertySetterProvider getPropertySetterProvider,
            Dictionary<EffectType, int> behaviorsSelectedTotal,
            Presets.IPresetableEffectViewModel presetableEffectViewModel
        )
        {
            this.PropertiesPanel = propertiesPanel;
            _historyFreezer = historyFreezer;
            // Starts with just the constructing behavior; the list is what revert and naming
            // iterate over.
            this.BehaviorIdList = new List<ObjectId> { behaviorId };
            this.ProjectEditRateProvider = projectEditRateProvider;
            this.GetPropertySetterProvider = getPropertySetterProvider;
            _behaviorsSelectedTotal = behaviorsSelectedTotal;
            this.EffectModifier = effectModifier;
            this.PresetableEffectViewModel = presetableEffectViewModel;
        }

        #region Behavior Tabs
        /// <summary> Polling the controls revertable state in order to avoid strongly couple the underlying control state with the underlying state </summary>
        public void UpdateRevertState()
        {
            // Returns at the first revertable block, so the section stays revertable while any
            // single block differs from its default.
            foreach(ObservableRangeCollection<BehaviorControlBlockViewModel> observableRangeCollection in _BlockCollectionList)
            {
                foreach(BehaviorControlBlockViewModel controlBlock in observableRangeCollection)
                {
                    if (controlBlock.Revertable)
                    {
                        Revertable = true;
                        return;
                    }
                }
            }
            // Reached only when no block in any tab is revertable, including when all three tabs
            // are empty.
            Revertable = false;
        }

        /// <summary> Boolean that is true while the section is being reverted. </summary>
        public bool RevertPanelSectionActive { get; set; } = false;

        private void RevertSection() 
        {
            // Edits between StartControlEdit and EndControlEdit are grouped, so the whole revert
            // becomes one history step.
            _historyFreezer.StartControlEdit(FreezeType.BehaviorNameOrEffectParameter);
            RevertPanelSectionActive = true;

            // Each sub-behavior is reset for every selected behavior before its tab is refreshed,
            // so the tab reads the new defaults.
            foreach (SubBehaviorType subBehaviorType in Enum.GetValues(typeof(SubBehaviorType)).Cast<SubBehaviorType>())
            {
                foreach (ObjectId behaviorId in BehaviorIdList)
                {
                    var defaultBehavior = PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, subBehaviorType);
                    // An empty or null default name means there is no default to apply, and the
                    // sub-behavior is left as it is.
                    if (!string.IsNullOrEmpty(defaultBehavior))
                    {
                        PropertiesPanel.ChangeSubBehavior(behaviorId, subBehaviorType, defaultBehavior);
                    }
                }
                RefreshTab(subBehaviorType);
            }

            // Block values are reverted after the sub-behavior names and refreshes, so they apply
            // to the blocks of the default sub-behaviors.
            this.RevertBlockValuesToDefault();

            _historyFreezer.EndControlEdit(FreezeType.BehaviorNameOrEffectParameter, false);

            // Cleared only after the history edit has ended; an exception earlier would leave it
            // set and the freeze open.
            RevertPanelSectionActive = false;
        }

        private void RevertBlockValuesToDefault()
        {
            // Walks all three tabs; combo box blocks with a flyout need their own revert path
            // instead of RevertValue.
            foreach(BehaviorControlBlockViewModel controlBlock in InTabControlBlocks.Concat(DuringTabControlBlocks).Concat(OutTabControlBlocks))
            {
                if (controlBlock.ShowComboBoxWithFlyoutBlock)
                {
                    controlBlock.RevertComboBoxFlyout();
                }
                else 
                {
                    controlBlock.RevertValue();
                }
            }
        }

        /// <summary>
        /// Fires an event to update data from model on Ui.
        /// </summary>
        /// <param name="subBehaviorType">Type of Behavior tab to update.</param>
        public void RefreshTab(SubBehaviorType subBehaviorType)
        {
            RefreshTabEvent?.Invoke(this, new RefreshBehaviorsTabEventArgs(subBehaviorType));
        }

        /// <summary>
        /// Fires an event to update the given behavior properties.
        /// </summary>
        /// <param name="argsList">The behavior properties to update.</param>
        public void UpdateProperties(List<BehaviorPropertyArgs> argsList)
        {
            UpdatePropertiesEvent?.Invoke(this, new UpdateBehaviorPropertiesEventArgs(argsList));
        }

        #endregion // Behavior Tabs

        /// <summary>
        /// Determines whether this section is representative for the given behaviorId.
        /// Two behaviors are considered representable to each other if they are of the same type.
        /// </summary>
        /// <param name="behaviorId">The behaviorId.</param>
        /// <returns>True if the given behaviorId is representative of this instance; false otherwise.</returns>
        public bool SectionIsRepresentativeForId(ObjectId behaviorId)
        {
            // Only the effect type is compared, so any behavior of the same type matches, whatever
            // its settings.
            return PropertiesPanel.EffectTypeFromId(behaviorId) == PanelType;
        }

        #region IBehaviorsModelsChangesInterpreter

        /// <summary>
        /// Converts the width and height transform parameters for the view view.
        /// </summary>
        /// <param name="value">The underlying parameter value.</param>
        /// <param name="unitType">Underlying unit type associated with the provided parameters.</param>
        /// <returns>View vs. Model converted parameter value</returns>
        public double ConvertParameterValueForView(double value, ParameterUnitType unitType)
        {
            switch (unitType)
            {
                case (ParameterUnitType.Pixels):
                case (ParameterUnitType.Undefined):
                    return value;
                case (ParameterUnitType.Radians):
                    // Radians become degrees, e.g. PI/2 is shown as 90.
                    return value * 180 / Math.PI;
                case (ParameterUnitType.Normalized):
                    // Normalized values are shown as percent, e.g. 0.25 is shown as 25.
                    return value * 100;
                default:
                    return value;
            }
        }

        /// <summary>
        /// Converts attribute value from the model domain into the ui domain
        /// </summary>
        /// <param name="value">The underlying parameter value.</param>
        /// <param name="attributeType">Underlying unit type associated with the provided parameters.</param>
        /// <returns>model vs. ui domain converted parameter value</returns>
        public double ConvertAttributeValueForView(double value, BehaviorAttributeType attributeType)
        {
            switch (attributeType)
            {
                case BehaviorAttributeType.InDurationFrames:
                case BehaviorAttributeType.OutDurationFrames:
                    // Frame counts become seconds, e.g. 60 frames at an edit rate of 30 are shown
                    // as 2.
                    return value / ProjectEditRateProvider.EditRate;
                case BehaviorAttributeType.AmplitideCycle:
                    // Cycle length in seconds is reversed into a percent of the 0 to 6 second
                    // range, so shorter cycles read higher, e.g. 90 frames at 30 per second is 3
                    // s, giving (1 - 3/6) * 100 = 50. Cycles over 6 s give a negative value.
                    var reversedAmplitude = 1.0 - ((value / ProjectEditRateProvider.EditRate - Min_Duration) / Max_Duration);
                    return reversedAmplitude * 100;
                case (BehaviorAttributeType.LoopCount):
                    // -1 is a sentinel that cannot be shown directly, so the previous display
                    // value stands in for it.
                    return value == -1 ? PrevLoopDisplayValue : value;
                case (BehaviorAttributeType.LoopsPerSecond):
                case BehaviorAttributeType.Tapers:
                case BehaviorAttributeType.WholeMarkStartEndFrames:
                case BehaviorAttributeType.VolumeLoops:
                case BehaviorAttributeType.MarkHighlight:
                    return value;
                case BehaviorAttributeType.FadeIntensity:
                    // Intensity is shown as percent, e.g. 0.8 is shown as 80.
                    return value * 100;
                case BehaviorAttributeType.Other:
                default:
                    return value;
            }
        }
        #endregion //IBehaviorsModelsChangesInterpreter

        /// <summary>
        /// ObjectIds of all selected behaviours represented by this section
        /// </summary>
        public List<ObjectId> BehaviorIdList { get; private set; }

        /// <summary> Underlying dependency to PropertiesPanel. </summary>
        public IPropertiesPanel PropertiesPanel { get; private set; }

        /// <summary>
        /// Indicates whether this instance is constructing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is constructing; otherwise, <c>false</c>.
        /// </value>
        public bool IsConstructing { get; set; }

        /// <summary>
        /// Indicates whether this instance is updating.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is updating; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdating { get; set; }

        /// <summary> Name of the behavior. Internal use only.</summary>
        public string BehaviorName
        {
            get
            {
                // With an empty id list the name is empty and no lookup happens; otherwise the
                // first behavior stands for the whole section.
                return BehaviorIdList.Any() ? PropertiesPanel.GetBehaviorName(BehaviorIdList.First()) : string.Empty;
            }
        }

        /// <summary>
        /// Name of the Behavior, in all-cap format. Used to represent the Behavior
        /// in the PropButton's Button. Derived from the Behavior's type.
        /// </summary>
        public string PanelName
        {
            get
            {
                return EffectTypeHelper.BehaviorNameModelStringToDisplayString(this.BehaviorName);
            }
        }

        /// <summary> Type of the Behavior. Distinct type for multiple recorded behaviors.</summary>
        public EffectType PanelType
        {
            get
            {
                // Undefined when no behavior is held; otherwise taken from the first id, which all
                // ids in the section are expected to share.
                return BehaviorIdList.Any() ? PropertiesPanel.EffectTypeFromId(BehaviorIdList.First()) : EffectType.Undefined;
            }
        }

        /// <summary>
        /// Returns a list of the observable collection tab lists the section currently has in scope.
        /// <returns>List containing unique observable collection instances.</returns>
        /// </summary>
        private List<ObservableRangeCollection<BehaviorControlBlockViewModel>> _BlockCollectionList
        {
            get
            {
                // Builds a new list on each read, in the fixed order In, During, Out.
                return new List<ObservableRangeCollection<BehaviorControlBlockViewModel>> { this.InTabControlBlocks, this.DuringTabControlBlocks, this.OutTabControlBlocks };
            }
        }

        /// <summary>
        /// index value representing the total number of unique behavior types that are pertinent to the open section.
        /// Value subsequently utilized by the advanced behavior controls to determine if revert buttons should be shown.
        /// </summary>
        public int PanelTypeSelectedTotal
        {
            get
            {
                // A type that has no entry counts as zero selected behaviors.
                return _behaviorsSelectedTotal.TryGetValue(this.PanelType, out int retVal) ? retVal : 0;
            }
        }

        public ObservableRangeCollection<BehaviorControlBlockViewModel> InTabControlBlocks { get; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();
        public ObservableRangeCollection<BehaviorControlBlockViewModel> DuringTabControlBlocks { get; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();
        public ObservableRangeCollection<BehaviorControlBlockViewModel> OutTabControlBlocks { get; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();
        #region General Settings

        /// <summary> Boolean value representing if this section can be reverted. </summary>
        #region RevertCommand - Derived from all inner controls

        public bool Revertable
        {
            get { return _Revertable; }
            set { SetProperty(ref _Revertable, value); }
        }

        /// <summary>
        /// RevertCommand
        /// </summary>
        public ICommand RevertCommand
        {
            get
            {
                // Created lazily once and reused; it can always execute, whether or not Revertable
                // is set.
                return _RevertCommand ?? (_RevertCommand = new RelayCommand(
                        () =>
                        {
                            RevertSection();
                        },
                        () => { return true; }));
            }
        }

        #endregion RevertCommand - Derived from all inner controls
        #endregion //#region General Settings

        #region IHistoryFreezerProvider

        /// <summary>
        /// Gets the history freezer.
        /// </summary>
        /// <value>
        /// The history freezer.
        /// </value>
        public IHistoryFreezer HistoryFreezer
        {
            get { return this._historyFreezer; }
        }
        #endregion //IHistoryFreezerProvider Implementation
    }
}
