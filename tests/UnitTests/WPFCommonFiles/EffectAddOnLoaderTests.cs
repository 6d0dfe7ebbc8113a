/*
 * Tests EffectAddOnLoader with in-memory embedded resources, a library gate that records every
 * registration, and a debug location that returns fixed effect objects. As the assertions show,
 * Load registers each .tsceffect resource and every debug effect with the gate. It keeps the
 * accepted effect and click entries as AddOns and wraps a parse failure in
 * InvalidOperationException.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Model;
using Newtonsoft.Json.Linq;
using WPFCommonFiles.Effects;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.ResourceLoading;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class EffectAddOnLoaderTests
    {
        private sealed class ResourceLoader : IAssemblyResourceLoader
        {
            public Dictionary<string, string> Resources { get; } = new Dictionary<string, string>();
            public string[] GetResourceNames() => Resources.Keys.ToArray();
            /// <summary>
            /// Each resource is parsed on request, so a malformed string throws only when the
            /// loader reads it.
            /// </summary>
            public dynamic GetResourceAsJson(string name) => JObject.Parse(Resources[name]);
        }

        private sealed class Library : IAddOnsLibraryGate
        {
            public List<string> Registered { get; } = new List<string>();
            public bool RegisterAddOn(string jsonContent)
            {
                Registered.Add(jsonContent);
                // Refusing any content that contains "Refused" lets one resource be registered yet
                // not kept.
                return !jsonContent.Contains("Refused");
            }
        }

        private sealed class DebugLocation : IDebugLocationAddOnLoader
        {
            public List<JObject> Effects { get; } = new List<JObject>();
            public IEnumerable<JObject> LoadAddOnContentFromDebugLocation(string addOnFolder, params string[] typeFilters) => Effects;
        }

        [Fact]
        public void Load_registers_the_embedded_and_debug_effects_that_the_library_accepts()
        {
            var resources = new ResourceLoader();
            // Newtonsoft accepts the unquoted keys and single-quoted strings used in these
            // definitions.
            resources.Resources["Effects.Shadow.tsceffect"] = "{ type: 'effect', category: 'Visual', name: 'Shadow' }";
            // A click effect names its left and right variants separately; it becomes two add-ons,
            // RingL and RingR, each with its side as the category.
            resources.Resources["Effects.Ring.tsceffect"] = "{ type: 'click', category: 'Cursor', LEFT_name: 'RingL', RIGHT_name: 'RingR' }";
            // A transition is registered but does not appear among the expected add-ons.
            resources.Resources["Effects.Fade.tsceffect"] = "{ type: 'transition', category: 'Fades', name: 'Fade' }";
            resources.Resources["Effects.Refused.tsceffect"] = "{ type: 'effect', category: 'Visual', name: 'Refused' }";
            // This is not a .tsceffect name, so it is neither registered nor listed.
            resources.Resources["Strings.json"] = "{ type: 'effect', name: 'NotAnEffectFile' }";
            var debug = new DebugLocation();
            debug.Effects.Add(JObject.Parse("{ type: 'effect', category: 'Debug', name: 'Shadow' }"));
            var library = new Library();
            var loader = new EffectAddOnLoader(resources, library, debug);

            loader.Load();

            var byName = loader.AddOns.ToDictionary(a => a.ModelName);
            Assert.Equal(new[] { "RingL", "RingR", "Shadow" }, byName.Keys.OrderBy(k => k));
            Assert.Equal("left", byName["RingL"].Category);
            Assert.Equal("click", byName["RingR"].Type);
            // The debug folder's definition comes after the embedded one and replaces it.
            Assert.Equal("Debug", byName["Shadow"].Category);
            // The count is four .tsceffect resources, including the refused one and the
            // transition, plus the debug Shadow.
            Assert.Equal(5, library.Registered.Count);
        }

        [Fact]
        public void Load_wraps_a_malformed_resource_and_keeps_the_previous_effects()
        {
            var resources = new ResourceLoader();
            resources.Resources["Effects.Bad.tsceffect"] = "not json";
            var loader = new EffectAddOnLoader(resources, new Library(), new DebugLocation());

            var error = Assert.Throws<System.InvalidOperationException>(loader.Load);

            Assert.IsType<Newtonsoft.Json.JsonReaderException>(error.InnerException);
            // AddOns is left as it was before Load, which here is still empty.
            Assert.Empty(loader.AddOns);
        }
    }
}
