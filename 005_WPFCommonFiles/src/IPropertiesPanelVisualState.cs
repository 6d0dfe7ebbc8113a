namespace WPFCommonFiles
{
    /// <summary>
    /// Whether the properties panel is shown beside the canvas.
    /// </summary>
    public interface IPropertiesPanelVisualState
    {
        bool IsPanelOpen { get; set; }
    }
}
