namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// Interface that describes a class's ability to initialize the canvas state.
    /// </summary>
    public interface ICanvasInitializer
    {
        /// <summary>
        /// Sets up the canvas state during startup.
        /// </summary>
        void InitializeCanvasState();
    }
}
