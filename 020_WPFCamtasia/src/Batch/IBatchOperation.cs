/*
 * Shared batch list, item removal and button refresh that each item calls back into.
 */
using System.Collections.ObjectModel;

namespace WPFCamtasia.Batch
{
    public interface IBatchOperation
    {
        void RemoveItem();
        void UpdateButtons();
        ObservableCollection<BatchItemViewModel> BatchItems { get; }
    }
}
