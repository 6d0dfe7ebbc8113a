/*
 * Models one behaviors panel section that can stand for several behavior objects sharing an effect
 * model name, with control blocks split across In, During and Out tabs. The name and model name
 * are looked up through the first id in BehaviorIdList. Revert state is derived from the blocks.
 * Reverting resets sub-behaviors and block values inside one combined command. Tab refreshes and
 * property updates are not applied here; they are raised as events for listeners. The conversion
 * helpers turn stored parameter and attribute values into view units, some of them by dividing by
 * the project edit rate.
 */
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFSharedFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFCommonFiles.Helpers;
using InteropDependencies.PropertiesPanel;
using ParameterUnitType = InteropDependencies.Effects.ParameterUnitType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    public class BehaviorSectionViewModel : ViewModelBase, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Bounds used only by the duration-percent conversion, in the same units as a value
        /// divided by the edit rate.
        /// </summary>
        private const double Max_Duration = 6.0;
        private const double Min_Duration = 0.0;

        public const string DirectionParameterName = "direction";
        public const string MovementParameterName = "movement";

        private bool _Revertable;
        private ICommand _RevertCommand;

        /// <summary>
        /// Shown in place of a loop count of -1; starts at 1.
        /// </summary>
        public double PrevLoopDisplayValue { get; set; } = 1.0;

        public IProjectRatesProvider ProjectRatesProvider { get; }
        public IGetPropertySetterProvider GetPropertySetterProvider { get; }
        public IEffectModifier EffectModifier { get; set; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// Seeded with the constructor's id; BehaviorsViewModel appends further ids whose model
        /// name matches this section, and the first entry supplies the names.
        /// </summary>
        public List<ObjectId> BehaviorIdList { get; }
        public EffectDef BehaviorDef { get; }
        public IPropertiesPanel PropertiesPanel { get; }

        public bool IsConstructing { get; set; }
        public bool IsUpdating { get; set; }

        public ObservableRangeCollection<BehaviorControlBlockViewModel> InTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public ObservableRangeCollection<BehaviorControlBlockViewModel> DuringTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public ObservableRangeCollection<BehaviorControlBlockViewModel> OutTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public string BehaviorName
        {
            get
            {
                // An empty list yields an empty name instead of letting First throw.
                if (!BehaviorIdList.Any())
                {
                    return string.Empty;
                }

                return PropertiesPanel.GetBehaviorName(BehaviorIdList.First());
            }
        }

        public string PanelName => EffectHelper.BehaviorNameModelStringToDisplayString(BehaviorName);

        public string PanelModelName
        {
            get
            {
                if (!BehaviorIdList.Any())
                {
                    return string.Empty;
                }

                return PropertiesPanel.EffectModelNameFromId(BehaviorIdList.First());
            }
        }

        /// <summary>
        /// A new list on every access, always in In, During, Out order, holding the section's own
        /// collections rather than copies.
        /// </summary>
        private List<ObservableRangeCollection<BehaviorControlBlockViewModel>> _BlockCollectionList =>
            new()
            {
                InTabControlBlocks,
                DuringTabControlBlocks,
                OutTabControlBlocks
            };

        public bool Revertable
        {
            get => _Revertable;
            set => SetProperty(ref _Revertable, value, nameof(Revertable));
        }

        public ICommand RevertCommand
        {
            get => _RevertCommand ?? (_RevertCommand = new RelayCommand(() => RevertSection(), () => true));
        }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public BehaviorSectionViewModel(IPropertiesPanel propertiesPanel, IEffectModifier effectModifier, ObjectId behaviorId, EffectDef behaviorDef, IControlCommandCombiner controlCommandCombiner, IProjectRatesProvider projectRatesProvider, IGetPropertySetterProvider getPropertySetterProvider, IBypassableEffectViewModel bypassableEffectViewModel, IPropertiesExpander propertiesExpander, IPresetableEffectViewModel presetableEffectViewModel, ITimelineSelectionState timelineSelectionState)
        {
            PropertiesPanel = propertiesPanel;
            ControlCommandCombiner = controlCommandCombiner;
            BehaviorIdList = new List<ObjectId> { behaviorId };
            BehaviorDef = behaviorDef;
            ProjectRatesProvider = projectRatesProvider;
            GetPropertySetterProvider = getPropertySetterProvider;
            EffectModifier = effectModifier;
            BypassableEffectViewModel = bypassableEffectViewModel;
            PropertiesExpander = propertiesExpander;
            PresetableEffectViewModel = presetableEffectViewModel;
            TimelineSelectionState = timelineSelectionState;
        }

        /// <summary>
        /// True as soon as any block in any tab is revertable; false when none are, including when
        /// all tabs are empty.
        /// </summary>
        public void UpdateRevertState()
        {
            foreach (ObservableRangeCollection<BehaviorControlBlockViewModel> blockCollection in _BlockCollectionList)
            {
                foreach (BehaviorControlBlockViewModel blockVm in blockCollection)
                {
                    if (blockVm.Revertable)
                    {
                        Revertable = true;
                        return;
                    }
                }
            }

            Revertable = false;
        }

        public bool RevertPanelSectionActive { get; set; }

        /// <summary>
        /// Combining begins first so that every sub-behavior change and block revert below ends up
        /// in one combined command; RevertPanelSectionActive stays true for the whole span.
        /// </summary>
        private void RevertSection()
        {
            ControlCommandCombiner.BeginCommandCombining();
            RevertPanelSectionActive = true;

            // For each sub-behavior type, every behavior in the section is switched to its default
            // sub-behavior if a non-empty default name exists. The tab is then refreshed once,
            // after all ids have been handled.
            foreach (SubBehaviorType subBehaviorType in Enum.GetValues<SubBehaviorType>())
            {
                foreach (ObjectId behaviorId in BehaviorIdList)
                {
                    string name = PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, subBehaviorType);
                    if (!string.IsNullOrEmpty(name))
                    {
                        PropertiesPanel.ChangeSubBehavior(behaviorId, subBehaviorType, name);
                    }
                }

                RefreshTab(subBehaviorType);
            }

            // Runs only after a refresh event has been raised for every sub-behavior type.
            RevertBlockValuesToDefault();

            ControlCommandCombiner.EndCommandCombining(false);
            RevertPanelSectionActive = false;
        }

        /// <summary>
        /// Blocks showing a combo box with a flyout are reverted through the flyout; all others
        /// revert their value.
        /// </summary>
        private void RevertBlockValuesToDefault()
        {
            foreach (BehaviorControlBlockViewModel control in InTabControlBlocks.Concat(DuringTabControlBlocks).Concat(OutTabControlBlocks))
            {
                if (control.ShowComboBoxWithFlyoutBlock)
                {
                    control.RevertComboBoxFlyout();
                }
                else
                {
                    control.RevertValue();
                }
            }
        }

        /// <summary>
        /// Grouping is by model name, not by id, so any behavior whose model matches this section's
        /// first id is treated as belonging here.
        /// </summary>
        public bool SectionIsRepresentativeForId(ObjectId behaviorId)
        {
            return PropertiesPanel.EffectModelNameFromId(behaviorId) == PanelModelName; 
        }

        public event EventHandler<RefreshBehaviorsTabEventArgs> RefreshTabEvent;

        public void RefreshTab(SubBehaviorType subBehaviorType)
        {
            RefreshTabEvent?.Invoke(this, new RefreshBehaviorsTabEventArgs(subBehaviorType));
        }

        public event EventHandler<UpdateBehaviorPropertiesEventArgs> UpdatePropertiesEvent;

        public void UpdateProperties(List<BehaviorPropertyArgs> argsList)
        {
            UpdatePropertiesEvent?.Invoke(this, new UpdateBehaviorPropertiesEventArgs(argsList));
        }

        /// <summary>
        /// Radians become degrees, so π/2 gives 90; percent 0.25 gives 25; seconds, none and
        /// unlisted types pass through unchanged.
        /// </summary>
        public double ConvertParameterValueForView(double value, ParameterUnitType unitType)
        {
            switch(unitType)
            {
                default:
                    return value;
                case ParameterUnitType.ParameterUnitTypeNone:
                    return value;
                case ParameterUnitType.ParameterUnitTypeAngle:
                    return value * 180.0 / Math.PI;
                case ParameterUnitType.ParameterUnitTypePercent:
                    return value * 100;
                case ParameterUnitType.ParameterUnitTypeSeconds:
                    return value;
            }
        }

        /// <summary>
        /// Only seconds, arbitrary duration, duration percent, percent and loop count are changed;
        /// every other type is returned as stored.
        /// </summary>
        public double ConvertAttributeValueForView(double value, BehaviorAttributeType attributeType)
        {
            switch (attributeType)
            {
                default:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeNone:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeFrame:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeMs: 
                    return value;
                case BehaviorAttributeType.BehaviorAttributeSeconds:
                    // Stored in edit-rate units; 48 at an edit rate of 24 shows as 2.
                    return value / ProjectRatesProvider.EditRate;
                case BehaviorAttributeType.BehaviorAttributePitch:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeSpeed:
                    return value;
                case BehaviorAttributeType.BehaviorAttributePercent:
                    return value * 100;
                case BehaviorAttributeType.BehaviorAttributeArbitraryDuration:
                    return value / ProjectRatesProvider.EditRate;
                case BehaviorAttributeType.BehaviorAttributeDurationPercent:
                    // Seconds are mapped inversely onto a 0–6 range: 72 at edit rate 24 is 3
                    // seconds, giving (1 − 3/6) × 100 = 50; 0 gives 100 and 6 seconds gives 0.
                    return (1 - (((value / ProjectRatesProvider.EditRate) - Min_Duration) / Max_Duration)) * 100;
                case BehaviorAttributeType.BehaviorAttributeIndex:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeBool:
                    return value;
                case BehaviorAttributeType.BehaviorAttributeLoopCount:
                    // A stored -1 is shown as the remembered PrevLoopDisplayValue instead of -1.
                    if (value == -1)
                    {
                        return PrevLoopDisplayValue;
                    }

                    return value;
                case BehaviorAttributeType.BehaviorAttributeAngle:
                    return value;
            }
        }
    }
}
