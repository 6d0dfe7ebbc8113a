/*
 * Keeps a bindable list of source-effect view models in step with incoming effect definitions.
 * UpdateSourceEffects rebuilds the whole list through the injected factory, while
 * UpdateSourceEffectProperties pushes property values into view models already in the list,
 * matched by equality. The list must therefore be built before property updates can land.
 */
using Prism.Mvvm;
using WPFCommonFiles.Extensions;
using System;
using WPFSharedFiles.DataTypes;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.Effects
{
    public class PropertiesPanelSourceEffectsViewModel : BindableBase, IPropertiesPanelSourceEffectsViewModel
    {
        private readonly IDynamicEffectViewModelFactory _dynamicEffectViewModelFactory;

        public ObservableRangeCollection<SourceEffectViewModel> EffectViewModels { get; } = new();

        public PropertiesPanelSourceEffectsViewModel(IDynamicEffectViewModelFactory dynamicDynamicEffectViewModelFactory)
        {
            _dynamicEffectViewModelFactory = dynamicDynamicEffectViewModelFactory ?? throw new ArgumentNullException(nameof(dynamicDynamicEffectViewModelFactory));
        }


        public void UpdateSourceEffects(IEnumerable<SourceEffectDef> sourceEffects)
        {
            // Skips the rebuild when IsEqual reports that the current definitions already match
            // the input.
            if (EffectViewModels.Select(sevm => sevm.EffectDef).IsEqual(sourceEffects)) return;

            // Source names are shown only when there are two or more effects: one effect gives
            // false, three give true.
            var showNameLabel = sourceEffects.Count() > 1;

            var effectViewModels = new List<SourceEffectViewModel>();

            foreach (var sef in sourceEffects)
            {

                var vm = _dynamicEffectViewModelFactory.CreateSourceEffectViewModel(sef);
                vm.ShowSourceName = showNameLabel;
                effectViewModels.Add(vm);
            }

            // The replacement list is built in full first, then swapped into the collection in one
            // call.
            EffectViewModels.ReplaceRange(effectViewModels);

        }

        public void UpdateSourceEffectProperties(IEnumerable<SourceEffectDef> sourceEffects)
        {

            foreach (var effectDef in sourceEffects)
            {
                // A definition with no equal view model is ignored, and only the first match is
                // updated.
                EffectViewModels.FirstOrDefault(sevm => sevm.EffectDef.Equals(effectDef))?.UpdateProperties(effectDef.Properties);
            }
        }


    }

}
