/*
 * Base for view models whose items can be reordered by dragging; each move takes one item from an
 * old index to a new one.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public abstract class DragAndDropBaseVM : ViewModelBase
    {
        public abstract void MoveItems(int nOldIndex, int nNewIndex);
    }
}
