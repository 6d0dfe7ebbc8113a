/*
 * Keeps a bound collection of quick property view models in step with a new set of quick
 * properties. The creator first builds fresh view models. If their count differs, or if any
 * existing entry's Index maps to a new view model of another runtime type, the collection is
 * cleared and refilled. Otherwise each slot either takes the new view model or copies the new
 * values into the existing one. Every entry that ends up in the collection gets PerformUpdates
 * called once per rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.QuickProperties;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyViewModelResolver : IQuickPropertyViewModelResolver
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;

        public QuickPropertyViewModelResolver(IQuickPropertyViewModelCreator quickPropertyViewModelCreator)
        {
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ??
                                             throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
        }

        /// <summary>
        /// Only completely repopulates the existing properties view model if the actual properties have changed significantly.
        /// If possible, it switches out the underlying properties of the existing view models, so that currently open
        /// property editors of the quick properties don't close.
        /// </summary>
        public void BuildQuickPropertyViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickProperty> quickProperties)
        {
            var quickPropertyViewModelsResult = _quickPropertyViewModelCreator.CreatePropertiesPanelViewModels(quickProperties);

            if (ShouldRepopulateViewModels(existingQuickPropertyViewModels, quickPropertyViewModelsResult))
            {
                RepopulateViewModels(existingQuickPropertyViewModels, quickPropertyViewModelsResult);
                return;
            }

            // The result is turned into a list so the merge can read the new view models by
            // position.
            MergeWithExistingViewModels(existingQuickPropertyViewModels, quickPropertyViewModelsResult.ToList());
        }

        private static void MergeWithExistingViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingPropertyViewModels, List<BaseQuickPropertyViewModel> newPropertyViewModels)
        {
            // This only runs when the counts match, so newPropertyViewModels[i] exists for each i.
            for (var i = 0; i < existingPropertyViewModels.Count; i++)
            {
                if (newPropertyViewModels[i].GetType() != existingPropertyViewModels[i].GetType())
                {
                    // A view model of a different runtime type cannot take the new values, so the
                    // slot itself is replaced, which raises a replace notification on the
                    // collection.
                    existingPropertyViewModels[i] = newPropertyViewModels[i];
                }
                else
                {
                    // For the same type, the existing instance stays in the collection and takes
                    // the new values, so views bound to it, such as an open editor, stay attached.
                    existingPropertyViewModels[i].CopyProperties(newPropertyViewModels[i]);
                }

                existingPropertyViewModels[i].PerformUpdates();
            }
        }

        private void RepopulateViewModels(ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            // Clearing raises a reset. Each new view model is then added and updated in the order
            // the creator returned them.
            existingQuickPropertyViewModels.Clear();

            foreach (var newQuickProperty in newQuickPropertyViewModels)
            {
                existingQuickPropertyViewModels.Add(newQuickProperty);
                newQuickProperty.PerformUpdates();
            }
        }

        private bool ShouldRepopulateViewModels(IEnumerable<BaseQuickPropertyViewModel> existingQuickPropertyViewModels, IEnumerable<BaseQuickPropertyViewModel> newQuickPropertyViewModels)
        {
            // Example: three existing and four new view models always repopulate, whatever their
            // types.
            if (existingQuickPropertyViewModels.Count() != newQuickPropertyViewModels.Count())
                return true;

            foreach (var existingQuickProperty in existingQuickPropertyViewModels)
            {
                // Pairs are matched by their Index property, not by position in either sequence,
                // and one type mismatch is enough to repopulate.
                var correspondingQuickProperty =
                    newQuickPropertyViewModels.First(nqp => nqp.Index == existingQuickProperty.Index);
                if (existingQuickProperty.GetType() != correspondingQuickProperty.GetType())
                    return true;
            }

            return false;
        }
    }
}
