using System;

namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// Raised when the selected media enter or leave media path or cursor path editing.
    /// </summary>
    public class PathEditingModeChangedEventArgs : EventArgs
    {
        public PathEditingModeChangedEventArgs(bool isEditing)
        {
            IsEditing = isEditing;
        }

        public bool IsEditing { get; }
    }
}
