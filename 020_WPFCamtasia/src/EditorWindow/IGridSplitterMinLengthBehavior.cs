namespace WPFCamtasia.EditorWindow
{
    /// <summary>
    /// This interface exposes all information that the GridSplitter MinLength Behavior needs.
    /// </summary>
    public interface IGridSplitterMinLengthBehavior
    {
        /// <summary>
        /// Provides the actual length of the neighbor before gridsplitter 
        /// </summary>
        double PreviousNeighborActualLength { get; }

        /// <summary>
        /// Provides the min length of the neighbor before gridsplitter 
        /// </summary>
        double PreviousNeighborMinLength { get; }

        /// <summary>
        /// Provides the actual length of the neighbor after gridsplitter 
        /// </summary>
        double NextNeighborActualLength { get; }

        /// <summary>
        /// Provides the min length of the neighbor after gridsplitter 
        /// </summary>
        double NextNeighborMinLength { get; }
    }
}
