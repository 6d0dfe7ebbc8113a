namespace WPFPropertiesPanel.BackgroundRemoval
{
    /// <summary>
    /// View model of the background removal section; the view binds to the class, nothing calls it through this interface.
    /// </summary>
    public interface IBackgroundRemovalViewModel
    {
    }
}
