/*
 * Turns BaseQuickProperty models into view models of two kinds: panel view models and editor quick
 * properties.
 */
using InteropDependencies.QuickProperties;
using System.Collections.Generic;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

namespace WPFPropertiesPanel.QuickProperties
{
    public interface IQuickPropertyViewModelCreator
    {
        IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(
            IEnumerable<BaseQuickProperty> quickProperties
        );

        /// <summary>
        /// Takes an IList rather than an IEnumerable, unlike the panel overload above.
        /// </summary>
        IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(
            IList<BaseQuickProperty> quickProperties
        );

        /// <summary>
        /// Builds a single editor view model, given the linked objects to attach to it.
        /// </summary>
        IQuickPropertyEditorQuickProperty CreateEditorViewModel(
            BaseQuickProperty quickProperty,
            IEnumerable<QuickPropertyLinkedObject> linkedObjects
        );
    }
}
