namespace WPFCommonFiles.Canvas
{
    /// <summary>
    /// denotes the Mode interface is used for the canvas UI to do behavior re-configuration
    /// </summary>
    public interface ICanvasModeViewModel
    {
        bool CropOverridden { get; set; }
        bool PanOverridden { get; set; }
        bool CropEnabled { get; }

        /// <summary>
        /// Called while something is dragged onto the canvas; pair with ReenablePanAfterDropping.
        /// </summary>
        void DisablePanWhileDragging();
        void ReenablePanAfterDropping();
    }
}
