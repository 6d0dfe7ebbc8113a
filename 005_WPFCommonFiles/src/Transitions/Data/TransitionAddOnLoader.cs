/*
 * Builds the list of transition add-ons from JSON. It reads embedded assembly resources and extra
 * entries from a debug folder, turns each into a Transition, and keeps only those the library gate
 * accepts on registration. AddOns stays an empty list until Load succeeds, and any failure inside
 * Load is rethrown as one InvalidOperationException wrapping the cause.
 */
using System.Collections.Generic;
using InteropDependencies.Model;
using Newtonsoft.Json.Linq;
using NeverTranslateNS;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.ResourceLoading;
using System;
using System.Linq;
using WPFCommonFiles.Services;

namespace WPFCommonFiles.Transitions.Data
{
    public class TransitionAddOnLoader : IAddOnLoader<Transition>
    {
        public IEnumerable<Transition> AddOns { get; private set; } = new List<Transition>();

        private const string AddOnTransitionType = "transition";
        private const string AddOnTransitionDebugFolder = "Transitions";
        private readonly IAssemblyResourceLoader _assemblyResourceLoader;
        private readonly IAddOnsLibraryGate _addOnsLibraryGate;
        private readonly IDebugLocationAddOnLoader _debugLocationAddOnLoader;

        /// <summary>
        /// Maps the category text in a transition's JSON to the enum. Lookup uses the default
        /// comparer, so it is case-sensitive, and text not in the table fails the whole load rather
        /// than skipping that transition.
        /// </summary>
        private static readonly Dictionary<string, TransitionCategory> _categoryTable = new()
        {
            [NeverTranslateClass.NeverTranslate("3d")] = TransitionCategory.ThreeDimensional,
            [NeverTranslateClass.NeverTranslate("blurs")] = TransitionCategory.Blurs,
            [NeverTranslateClass.NeverTranslate("divisions")] = TransitionCategory.Divisions,
            [NeverTranslateClass.NeverTranslate("fades")] = TransitionCategory.Fades,
            [NeverTranslateClass.NeverTranslate("radial")] = TransitionCategory.Radial,
            [NeverTranslateClass.NeverTranslate("solids")] = TransitionCategory.Solids,
            [NeverTranslateClass.NeverTranslate("splits")] = TransitionCategory.Splits,
            [NeverTranslateClass.NeverTranslate("wipes")] = TransitionCategory.Wipes
        };

        public TransitionAddOnLoader(IAssemblyResourceLoader assemblyResourceLoader,
            IAddOnsLibraryGate addOnsLibraryGate, IDebugLocationAddOnLoader debugLocationAddOnLoader)
        {
            _assemblyResourceLoader = assemblyResourceLoader ?? throw new ArgumentNullException(nameof(assemblyResourceLoader));
            _addOnsLibraryGate = addOnsLibraryGate ?? throw new ArgumentNullException(nameof(addOnsLibraryGate));
            _debugLocationAddOnLoader = debugLocationAddOnLoader ?? throw new ArgumentNullException(nameof(debugLocationAddOnLoader));
        }

        /// <summary>
        /// Reads name, the English entry of localizedName and category from the JSON, and keeps the
        /// whole JSON text as JsonContent so it can later be handed to the library gate.
        /// </summary>
        private Transition GetTransitionFromJson(dynamic json)
        {
            TransitionCategory GetCategoryFromName(string transitionName, string categoryName)
            {
                if (_categoryTable.TryGetValue(categoryName, out var category))
                {
                    return category;
                }

                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"Transition {transitionName} specifies an invalid category: {categoryName}"));
            }

            string name = json.name;
            string displayName = json.localizedName[NeverTranslateClass.NeverTranslate("en")];
            var category = GetCategoryFromName(name, json.category.ToString());

            return new Transition(name, displayName, category, json.ToString());
        }

        /// <summary>
        /// Lazy query: only resources whose names end in the add-on suffix are parsed, and only
        /// JSON whose type field equals the transition type becomes a Transition. The cast turns
        /// the dynamic result into a typed sequence.
        /// </summary>
        private IEnumerable<Transition> LoadTransitionsFromAssembly() =>
            _assemblyResourceLoader.GetResourceNames()
                .Where(name => name.EndsWith(NeverTranslateClass.NeverTranslate(".tsceffect")))
                .Select(_assemblyResourceLoader.GetResourceAsJson)
                .Where(json => json.type.ToString() == AddOnTransitionType)
                .Select(json => (Transition)GetTransitionFromJson(json));

        public void Load()
        {
            try
            {
                var transitions = new List<Transition>();
                // ToList runs the lazy query here, inside the try, so parse and category errors
                // are wrapped like the others.
                var loadedTransitions = LoadTransitionsFromAssembly().ToList();

                // Attempt to load some effects from the debug location
                var debugTransitions = _debugLocationAddOnLoader.LoadAddOnContentFromDebugLocation(AddOnTransitionDebugFolder, new[] { AddOnTransitionType });

                // Each item is cast to JObject, and debug entries are appended after the assembly
                // ones with no check for duplicate names.
                foreach (JObject json in debugTransitions)
                {
                    loadedTransitions.Add(GetTransitionFromJson(json));
                }

                // validate all effects before registering
                foreach (var eff in loadedTransitions)
                {
                    // A transition is kept only when RegisterAddOn returns true; rejected ones are
                    // dropped without error.
                    if (_addOnsLibraryGate.RegisterAddOn(eff.JsonContent))
                    {
                        transitions.Add(eff);
                    }
                }

                // Assigned only after every step succeeded, so a failed Load leaves the previous
                // AddOns unchanged.
                AddOns = transitions;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("A transition failed to load. See the inner exception for details."), ex);
            }
        }
    }
}
