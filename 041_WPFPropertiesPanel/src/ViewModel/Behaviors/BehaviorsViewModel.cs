/*
 * Builds and refreshes the behavior sections for the behaviors the panel currently reports.
 * PopulateBehaviorSections groups incoming behavior ids into new sections by effect model name. It
 * skips the rebuild when the ids match those of the last rebuild. UpdateBehaviorProperties routes
 * each argument to the section that owns its id and refreshes that section's bypass state. Shared
 * services are passed into every section, while each section gets its own bypass view model and
 * expander.
 */
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFSharedFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    public class BehaviorsViewModel : ViewModelBase, IBehaviorsViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IEffectModifier _effectModifier;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IPresetableEffectViewModel _presetableEffectViewModel;

        /// <summary>
        /// Ids from the last completed rebuild; updated only after the sections have been replaced.
        /// </summary>
        private List<ObjectId> _prevBehaviorIdList = new();
        public ObservableRangeCollection<BehaviorSectionViewModel> BehaviorSections { get; } = new();

        public BehaviorsViewModel(IPropertiesPanel propertiesPanel, IEffectModifier effectModifier, IControlCommandCombiner controlCommandCombiner, IProjectRatesProvider projectRatesProvider, IGetPropertySetterProvider getPropertySetterProvider, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _effectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _controlCommandCombiner =
                controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _getPropertySetterProvider = getPropertySetterProvider ??
                                         throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _timelineSelectionState =
                timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _presetableEffectViewModel =
                presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
        }

        public void PopulateBehaviorSections(IEnumerable<BehaviorPropertyArgs> args)
        {
            List<BehaviorSectionViewModel> newBehaviorSections = new List<BehaviorSectionViewModel>();

            List<ObjectId> newBehaviorIds = args.Select(b => b.BehaviorId).ToList();

            // Empty input returns without clearing, so the existing sections stay on screen.
            if (!newBehaviorIds.Any())
            {
                return;
            }

            // When the comparer reports the same ids as the last rebuild, the current sections and
            // their state are kept.
            if (CollectionContentComparer.IsSameCollection(newBehaviorIds, _prevBehaviorIdList))
            {
                return;
            }

            // Each id joins a section already built in this call whose model name matches, or else
            // starts a new one. For example, ids A and B of one model and C of another give two
            // sections, [A, B] and [C]. A new section takes its BehaviorDef from the first
            // argument of its group.
            foreach (BehaviorPropertyArgs arg in args)
            {
                bool foundRepresentiveSection = false;

                foreach (BehaviorSectionViewModel behaviorSection in newBehaviorSections)
                {
                    if (behaviorSection.SectionIsRepresentativeForId(arg.BehaviorId))
                    {
                        behaviorSection.BehaviorIdList.Add(arg.BehaviorId);
                        foundRepresentiveSection = true;
                    }
                }

                if (!foundRepresentiveSection)
                {
                    BehaviorSectionViewModel newBehaviorSection = new BehaviorSectionViewModel(_propertiesPanel, _effectModifier, arg.BehaviorId, arg.BehaviorDef, _controlCommandCombiner, _projectRatesProvider, _getPropertySetterProvider, new BypassableEffectViewModel(_propertiesPanel, arg.BehaviorDef), new PropertiesExpander(), _presetableEffectViewModel, _timelineSelectionState);
                    // Bypass state is read once right after construction, so the section starts
                    // out matching the panel.
                    newBehaviorSection.BypassableEffectViewModel.UpdateIsBypassed();
                    newBehaviorSections.Add(newBehaviorSection);
                }
            }

            // Every section is newly built, so per-section state such as Revertable starts again.
            BehaviorSections.ReplaceRange(newBehaviorSections);
            _prevBehaviorIdList = newBehaviorIds;
        }

        public void UpdateBehaviorProperties(IEnumerable<BehaviorPropertyArgs> args)
        {
            // A null or empty sequence leaves all sections untouched.
            if (args == null || !args.Any())
            {
                return;
            }

            foreach (BehaviorSectionViewModel behaviorSectionViewModel in BehaviorSections)
            {
                // Arguments are collected in the order of the section's ids, then in argument
                // order. A section with no matching arguments still receives an empty list and a
                // bypass refresh.
                List<BehaviorPropertyArgs> behaviorArgsForSection = new List<BehaviorPropertyArgs>();
                foreach (ObjectId id in behaviorSectionViewModel.BehaviorIdList)
                {
                    foreach (BehaviorPropertyArgs arg in args)
                    {
                        if (arg.BehaviorId == id)
                        {
                            behaviorArgsForSection.Add(arg);
                        }
                    }
                }

                behaviorSectionViewModel.UpdateProperties(behaviorArgsForSection);
                behaviorSectionViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            }
        }
    }
}
