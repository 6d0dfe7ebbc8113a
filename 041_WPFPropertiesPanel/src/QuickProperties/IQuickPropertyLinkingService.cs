/*
 * Links and unlinks editor quick properties held in observable collections, and evaluates which
 * entries of a collection can be linked. All three calls return void, so any outcome shows up in
 * the passed collections, the property or the implementation's own state.
 */
using InteropDependencies.QuickProperties;
using System.Collections.ObjectModel;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

namespace WPFPropertiesPanel.QuickProperties
{
    public interface IQuickPropertyLinkingService
    {
        void LinkObjects(
            ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection,
            IQuickPropertyEditorQuickProperty quickProperty
        );

        /// <summary>
        /// The collection here receives the unlinked properties, so it need not be the source
        /// collection given to LinkObjects.
        /// </summary>
        void UnlinkObjects(
            ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo,
            IQuickPropertyEditorQuickProperty quickProperty
        );

        /// <summary>
        /// Takes only the collection and works on all its entries, not on one property.
        /// </summary>
        void EvaluateLinkability(
            ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection
        );
    }
}
