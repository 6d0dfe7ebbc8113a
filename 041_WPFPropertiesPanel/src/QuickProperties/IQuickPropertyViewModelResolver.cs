/*
 * Builds quick property view models into an existing ObservableCollection from a sequence of
 * BaseQuickProperty values. The method returns nothing, so results land in the passed collection
 * rather than in a return value.
 */
using InteropDependencies.QuickProperties;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WPFPropertiesPanel.QuickProperties
{
    public interface IQuickPropertyViewModelResolver
    {
        void BuildQuickPropertyViewModels(
            ObservableCollection<BaseQuickPropertyViewModel> existingQuickPropertyViewModels,
            IEnumerable<BaseQuickProperty> quickProperties
        );
    }
}
