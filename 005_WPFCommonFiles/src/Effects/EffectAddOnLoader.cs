/*
 * Builds the set of effect add-ons from JSON definitions, taken from resources embedded in the
 * assembly and from a debug folder on disk. Load drives the flow: LoadEffectsFromAssembly picks
 * and parses the resources, the debug loader supplies extra JObjects, and GetEffectsFromJson
 * expands each definition into entries. Entries the library gate accepts are keyed by ModelName,
 * so for a duplicate name the later entry wins, and disk entries come after embedded ones. AddOns
 * stays an empty list until a Load call completes, and any failure is rethrown as
 * InvalidOperationException.
 */
using InteropDependencies.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.ResourceLoading;
using WPFCommonFiles.Services;
using ParameterKeys = NeverTranslateNS.NeverTranslateClass;
using NeverTranslateNS;

#nullable enable

namespace WPFCommonFiles.Effects
{
    public class EffectAddOnLoader : IAddOnLoader<AddOnEffect>
    {
        /// <summary>
        /// Folder name handed to the debug loader when Load looks for definitions on disk.
        /// </summary>
        public const string AddOnEffectDebugFolder = "Effects";
        public IEnumerable<AddOnEffect> AddOns { get; private set; } = new List<AddOnEffect>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectAddOnLoader">EffectAddOnLoader</see> class.
        /// </summary>
        /// <param name="assemblyResourceLoader">The assembly resource loader</param>
        /// <param name="addOnsLibraryGate">The add-ons library gate.</param>
        /// <param name="debugLocationAddOnLoader">The debug location add-on loader.</param>
        /// <exception cref="ArgumentNullException">Thrown when : 
        /// - The <paramref name="assemblyResourceLoader"/> is null.
        /// - The <paramref name="addOnsLibraryGate"/> is null.
        /// - The <paramref name="debugLocationAddOnLoader"/> is null.
        /// </exception> 
        public EffectAddOnLoader(IAssemblyResourceLoader assemblyResourceLoader, IAddOnsLibraryGate addOnsLibraryGate, IDebugLocationAddOnLoader debugLocationAddOnLoader)
        {
            _assemblyResourceLoader = assemblyResourceLoader ?? throw new ArgumentNullException(nameof(assemblyResourceLoader));
            _addOnsLibraryGate = addOnsLibraryGate ?? throw new ArgumentNullException(nameof(addOnsLibraryGate));
            _debugLocationAddOnLoader = debugLocationAddOnLoader ?? throw new ArgumentNullException(nameof(debugLocationAddOnLoader));
        }

        /// <summary>
        /// These dependencies are set once in the constructor, which rejects null, so they are
        /// never null afterwards.
        /// </summary>
        private readonly IAssemblyResourceLoader  _assemblyResourceLoader;
        private readonly IAddOnsLibraryGate _addOnsLibraryGate;
        private readonly IDebugLocationAddOnLoader _debugLocationAddOnLoader;

        /// <summary>
        /// This will translate the json content into a collection of effects
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        private IEnumerable<AddOnEffect> GetEffectsFromJson(dynamic json)
        {
            string primaryName = json.category;
            string effectType = json.type;
            string modelName = json.name;
            string left = json.LEFT_name;
            string right = json.RIGHT_name;
            // Every entry built from one definition gets the same full JSON text as its last
            // constructor argument.
            string effectToolTipText = json.ToString();
            List<AddOnEffect> effects = new List<AddOnEffect>();
            // A definition with LEFT_name, RIGHT_name and name all set gives three entries, with
            // categories "left", "right" and the category value. One with none of them set gives
            // no entries.
            if (!string.IsNullOrEmpty(left))
            {
                effects.Add(new AddOnEffect(left, "left", effectType, effectToolTipText));
            }
            if (!string.IsNullOrEmpty(right))
            {
                effects.Add(new AddOnEffect(right, "right", effectType, effectToolTipText));
            }

            if (!string.IsNullOrEmpty(modelName))
            {
                effects.Add(new AddOnEffect(modelName, primaryName, effectType, effectToolTipText));
            }
            return effects;
        }

        /// <summary>
        /// Load the effects embedded in the Windows Camtasia assembly as resources.
        /// </summary>
        private IEnumerable<AddOnEffect> LoadEffectsFromAssembly()
        {
            // This lazy query keeps resources whose names end in ".tsceffect", parses each as JSON
            // and keeps only types "effect", "cursor" and "click". Resources are read only when
            // the loop below enumerates it.
            var effects = _assemblyResourceLoader.GetResourceNames()
                .Where(name => name.EndsWith(ParameterKeys.NeverTranslate(".tsceffect")))
                .Select(_assemblyResourceLoader.GetResourceAsJson)
                .Where(json => (json.type.ToString() == "effect")
                    || (json.type.ToString() == "cursor")
                    || (json.type.ToString() == "click"));

            var returnedEffects = new List<AddOnEffect>();
            foreach (var effect in effects)
            {
                var addEffects = GetEffectsFromJson(effect);
                returnedEffects.AddRange(addEffects);
            }
            return returnedEffects;
        }

        /// <summary>
        /// Load the effects into this instance.
        /// </summary>
        public void Load()
        {
            try
            {
                // add in effects from embedded resources 
                var addOns = new Dictionary<string, AddOnEffect>();
                // The list is materialized so the disk definitions can be appended after the
                // embedded ones.
                var loadedEffects = LoadEffectsFromAssembly().ToList();
                // add in effects from filesystem
                var effectsFromCustomLocation = _debugLocationAddOnLoader.LoadAddOnContentFromDebugLocation(AddOnEffectDebugFolder, new string[] { "effect", "cursor", "click" });
                // Each item is cast to JObject. A failed cast is caught below and wrapped like any
                // other error.
                foreach (JObject effect in effectsFromCustomLocation)
                {
                    loadedEffects.AddRange(GetEffectsFromJson(effect));
                }
                foreach (var addOn in loadedEffects)
                {
                    // Only entries the gate registers from their JsonContent are kept. Rejected
                    // ones are dropped without error.
                    if (_addOnsLibraryGate.RegisterAddOn(addOn.JsonContent))
                    {
                        // The indexer overwrites, so a later entry with the same ModelName
                        // replaces the earlier one.
                        addOns[addOn.ModelName] = addOn;
                    }
                }
                // Assigned only after every step has succeeded, so a failed Load leaves the
                // previous AddOns in place.
                AddOns = addOns.Values;
            }
            catch (Exception ex)
            {
                // Every failure in the steps above is wrapped with the original kept as the inner
                // exception.
                throw new InvalidOperationException(ParameterKeys.NeverTranslate("Effect failed to load. See the inner exception for details."), ex);
            }
        }
    }
}
