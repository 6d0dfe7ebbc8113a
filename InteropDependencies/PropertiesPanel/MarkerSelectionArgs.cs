using System;
using System.Collections.Generic;

namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// The markers in the current selection, in selection order.
    /// </summary>
    public class MarkerSelectionArgs : EventArgs
    {
        public List<Marker> MarkersSelected { get; } = new List<Marker>();
    }
}
