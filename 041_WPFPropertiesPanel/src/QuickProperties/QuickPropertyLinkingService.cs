/*
 * Merges and splits neighbouring quick property entries in the observable list the editor shows,
 * and flags which entries may be merged with the one above. Linking and unlinking both ask the
 * gate for new quick properties built from linked objects, wrap each one in an editor view model
 * through the creator, and put the results back where the replaced entries were, so the order of
 * the list is kept. EvaluateLinkability looks only at the runtime types of neighbouring entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.QuickProperties;
using IQuickProperties = WPFCommonFiles.Interfaces.IQuickProperties;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyLinkingService : IQuickPropertyLinkingService
    {
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IQuickProperties _quickPropertiesGate;

        public QuickPropertyLinkingService(IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickProperties quickPropertiesGate)
        {
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
        }

        public void LinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection, IQuickPropertyEditorQuickProperty quickProperty)
        {
            // The entry being linked merges into the entry directly above it, so it cannot be the
            // first entry. Example: in [A, B, C], linking C gives index 1, so B is the entry that
            // is kept and updated.
            var indexOfSelectedObject = sourceCollection.IndexOf(quickProperty) - 1;
            var objectToUpdate = sourceCollection[indexOfSelectedObject];
            // Both entries are removed before the merged one is built. With [A, B, C] the list
            // becomes [A], and the insert at the end puts the merged entry back at index 1, giving
            // [A, BC].
            sourceCollection.Remove(quickProperty);
            sourceCollection.Remove(objectToUpdate);

            // The upper entry's linked objects come first, followed by those of the entry being
            // linked.
            var linkedObjects = objectToUpdate.LinkedObjects.ToList();
            linkedObjects.AddRange(quickProperty.LinkedObjects);

            // The gate builds the merged quick property from the upper entry and the combined
            // objects. The view model is then built from the gate's result and its own
            // LinkedObjects.
            var quickPropertyBackedByGate = _quickPropertiesGate.CreateQuickPropertyBasedOnExistingQuickProperty(objectToUpdate, linkedObjects);
            var linkedObjectsViewModel = _quickPropertyViewModelCreator.CreateEditorViewModel(quickPropertyBackedByGate, quickPropertyBackedByGate.LinkedObjects);
            
            sourceCollection.Insert(indexOfSelectedObject, linkedObjectsViewModel);
        }

        public void UnlinkObjects(ObservableCollection<IQuickPropertyEditorQuickProperty> collectionToMoveUnlinkedPropertiesTo, IQuickPropertyEditorQuickProperty quickProperty)
        {
            // An entry with one linked object or none has nothing to split, so the list stays
            // unchanged.
            if (quickProperty.LinkedObjects.Count <= 1)
                return;

            var indexOfUnlinkedItem = collectionToMoveUnlinkedPropertiesTo.IndexOf(quickProperty);
            var indexOfFirstSplitItem = indexOfUnlinkedItem + 1;
            
            // Each split property goes right after the previous one, starting just below the
            // original, so the gate's order is kept. Example: an original at index 2 with three
            // results inserts at 3, 4 and 5, and removing index 2 afterwards shifts them to 2, 3
            // and 4.
            foreach (var newProperty in _quickPropertiesGate.GetUnlinkedQuickPropertyObjects(quickProperty))
            {
                var newPropertyViewModel = 
                    _quickPropertyViewModelCreator.CreateEditorViewModel(newProperty, newProperty.LinkedObjects);
                collectionToMoveUnlinkedPropertiesTo.Insert(indexOfFirstSplitItem, newPropertyViewModel);
                indexOfFirstSplitItem += 1;
            }
            
            collectionToMoveUnlinkedPropertiesTo.RemoveAt(indexOfUnlinkedItem);
        }

        public void EvaluateLinkability(ObservableCollection<IQuickPropertyEditorQuickProperty> sourceCollection)
        {
            // The flag depends only on the entry's position and on type equality with the entry
            // directly above, so the first entry can never link upward.
            for (var i = 0; i < sourceCollection.Count; i++)
            {
                var currentObject = sourceCollection[i];

                if (i == 0)
                {
                    currentObject.CanBeLinkedToQuickPropertyAbove = false;
                    continue;
                }

                var previousObject = sourceCollection[i - 1];
                currentObject.CanBeLinkedToQuickPropertyAbove = currentObject.GetType() == previousObject.GetType();
            }
        }
    }
}
