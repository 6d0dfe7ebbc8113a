/*
 * Holds one drag-and-drop reorder step over the quick property list: the list, the dragged entry
 * and the entry it is over. Both positions are read once, when the object is constructed. The
 * caller checks IsValidDrag, shows a highlight and, on drop, moves the entry. The stored indices
 * are readonly, so a different target needs a new instance.
 */
using System;
using System.Collections.ObjectModel;
using InteropDependencies.QuickProperties;
using IQuickPropertyEditorQuickProperty = WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyReorderLogic
    {
        private readonly ObservableCollection<IQuickPropertyEditorQuickProperty> _quickProperties;
        private readonly IQuickPropertyEditorQuickProperty _dropTarget;
        private readonly IQuickPropertyEditorQuickProperty _movingItem;
        private readonly int _dropTargetIndex;
        private readonly int _movingItemIndex;

        public QuickPropertyReorderLogic(ObservableCollection<IQuickPropertyEditorQuickProperty> quickProperties,
            IQuickPropertyEditorQuickProperty dropTarget, IQuickPropertyEditorQuickProperty movingItem)
        {
            _quickProperties = quickProperties ?? throw new ArgumentNullException(nameof(quickProperties));
            _dropTarget = dropTarget ?? throw new ArgumentNullException(nameof(dropTarget));
            _movingItem = movingItem ?? throw new ArgumentNullException(nameof(movingItem));

            // IndexOf returns -1 for an entry that is not in the list. IsValidDrag separately
            // checks that the target is in the list.
            _dropTargetIndex = _quickProperties.IndexOf(_dropTarget);
            _movingItemIndex = _quickProperties.IndexOf(_movingItem);
        }

        public bool IsValidDrag()
        {
            return _dropTarget != _movingItem && _quickProperties.Contains(_dropTarget);
        }

        public void SetDropHighlightZone()
        {
            // Dragging downward highlights the zone below the target, and dragging upward the zone
            // above it. This matches where Move places the entry: moving index 1 to 3 in [A, B, C,
            // D] gives [A, C, D, B], below D.
            if (_movingItemIndex < _dropTargetIndex)
                _dropTarget.ShouldHighlightLowerDropZone = true;
            else
                _dropTarget.ShouldHighlightUpperDropZone = true;
        }

        public void MoveDropTarget()
        {
            // The highlights are cleared before the target changes position.
            ResetDropZones();
            _quickProperties.Move(_movingItemIndex, _dropTargetIndex);
        }

        public void ResetDropZones()
        {
            _dropTarget.ShouldHighlightLowerDropZone = false;
            _dropTarget.ShouldHighlightUpperDropZone = false;
        }
    }
}
