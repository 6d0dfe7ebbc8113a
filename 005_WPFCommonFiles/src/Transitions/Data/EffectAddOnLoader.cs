/*
 * Loads effect add-ons that are embedded as resources. It picks resource names ending in
 * ".tsceffect", parses each as JSON, keeps those whose type is "effect", and wraps each in an
 * AddOnEffect holding its name, English localized name, category and full JSON text. Load then
 * registers each one's JSON with the add-on library.
 */
using InteropDependencies.Model;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Effects;
using WPFCommonFiles.ResourceLoading;
using WPFCommonFiles.Services;

namespace WPFCommonFiles.Transitions.Data
{
    public class EffectAddOnLoader : IAddOnLoader<AddOnEffect>
    {
        /// <summary>
        /// Empty until Load runs, then replaced by the materialized array.
        /// </summary>
        public IEnumerable<AddOnEffect> AddOns { get; private set; } = new List<AddOnEffect>();

        private readonly IAssemblyResourceLoader _assemblyResourceLoader;
        private readonly IAddOnsLibraryGate _addOnsLibraryGate;

        public EffectAddOnLoader(IAssemblyResourceLoader assemblyResourceLoader, 
            IAddOnsLibraryGate addOnsLibraryGate)
        {
            _assemblyResourceLoader = assemblyResourceLoader ?? throw new ArgumentNullException(nameof(assemblyResourceLoader));
            _addOnsLibraryGate = addOnsLibraryGate ?? throw new ArgumentNullException(nameof(addOnsLibraryGate));
        }

        private IEnumerable<AddOnEffect> LoadEffectsFromAssembly()
        {
            // The query is lazy; nothing is read until Load enumerates it.
            return _assemblyResourceLoader.GetResourceNames().Where(n => n.EndsWith(".tsceffect".NeverTranslate()))
                .Select(n =>
                    _assemblyResourceLoader.GetResourceAsJson(n)).Where(j => j.type.ToString() == "effect".NeverTranslate())
                .Select(j =>
                {
                    string name = j.name;
                    string category = j.category;
                    string localizedName = j.localizedName["en".NeverTranslate()];
                    return new AddOnEffect(typeof(AddOnEffect),
                        name,
                        localizedName,
                        category,
                        j.ToString());
                });
        }

        public void Load()
        {
            try
            {
                // ToArray runs the whole query here, so any parse failure surfaces before anything
                // is registered. If registration fails partway, AddOns still holds the full array.
                AddOns = LoadEffectsFromAssembly().ToArray();
                foreach (var addOnEffect in AddOns)
                {
                    _addOnsLibraryGate.RegisterAddOn(addOnEffect.JsonContent);
                }
            }
            catch (Exception e)
            {
                // Wraps any failure and keeps the cause as the inner exception.
                throw new InvalidOperationException(
                    "Effect failed to load. See the inner exception for details.".NeverTranslate(),
                    e);
            }
        }
    }
}
