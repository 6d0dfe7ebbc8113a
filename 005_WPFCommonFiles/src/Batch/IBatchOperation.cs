/*
 * Exposes the batch item list, plus calls to remove an item and update buttons.
 */
using System.Collections.ObjectModel;

namespace WPFCommonFiles.Batch
{
    public interface IBatchOperation
    {
        void RemoveItem();
        void UpdateButtons();
        ObservableCollection<BatchItemViewModel> BatchItems { get; }
    }
}
