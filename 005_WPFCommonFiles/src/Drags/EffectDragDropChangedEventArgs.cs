/*
 * Drag state arguments for an effect, carrying its model name, category name and file name. The
 * base always receives false as its third argument.
 */
using System.Windows;
using WPFCommonControls;

namespace WPFCommonFiles.Drags
{
    public class EffectDragDropChangedEventArgs : DragDropChangedEventArgs
    {
        public EffectDragDropChangedEventArgs(bool isDragging, bool isDropped, string effectModelName, string fileName, string effectCategoryName) : base(isDragging, isDropped, false)
        {
            EffectModelName = effectModelName;
            EffectCategoryName = effectCategoryName;
            FileName = fileName;
        }

        public string EffectModelName { get; }

        public string FileName { get; }

        public string EffectCategoryName { get; }
    }
}
