namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Containing class for current, minimum, and fixed dimensions
    /// </summary>
    public class Dimension
    {
        public int CurrentSize { get; }

        public bool IsFixedSize { get; }

        /// <summary>
        /// Fixed rows are built with 0 here, so for them this value has no effect.
        /// </summary>
        public int MinimumSize { get; }

        /// <summary>
        /// Constructor for a Dimension class
        /// </summary>
        /// <param name="currentSize">the current height of this dimension; cannot be dependent on the height of another dimension</param>
        /// <param name="minimumSize">the lowest value that a dimension could be, if it is not fixed</param>
        /// <param name="isFixedSize">if the dimension is fixed or not, represented with a boolean value</param>
        public Dimension(int currentSize, int minimumSize, bool isFixedSize)
        {
            this.CurrentSize = currentSize;
            this.IsFixedSize = isFixedSize;
            this.MinimumSize = minimumSize;
        }
    }
}
