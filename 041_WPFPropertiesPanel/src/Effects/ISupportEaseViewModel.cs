namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Marks an effect section whose effect eases in and out.
    /// </summary>
    public interface ISupportEaseViewModel
    {
    }
}
