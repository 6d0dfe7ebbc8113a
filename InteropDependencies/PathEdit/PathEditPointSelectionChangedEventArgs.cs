/*
 * Event data carrying the path points that became selected and those that became deselected.
 */
using System;
using System.Collections.Generic;

namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// Raised when path points were selected or deselected.
    /// </summary>
    public class PathEditPointSelectionChangedEventArgs : EventArgs
    {
        public PathEditPointSelectionChangedEventArgs(IEnumerable<PathEditPointSelectionChanged> selectedPathEditPoints, IEnumerable<PathEditPointSelectionChanged> deselectedPathEditPoints)
        {
            // Both sequences are stored as given: null stays null, and a lazy sequence is re-run
            // on each enumeration, so handlers may see different results.
            SelectedPathEditPoints = selectedPathEditPoints;
            DeselectedPathEditPoints = deselectedPathEditPoints;
        }

        public IEnumerable<PathEditPointSelectionChanged> SelectedPathEditPoints { get; }

        public IEnumerable<PathEditPointSelectionChanged> DeselectedPathEditPoints { get; }
    }
}
