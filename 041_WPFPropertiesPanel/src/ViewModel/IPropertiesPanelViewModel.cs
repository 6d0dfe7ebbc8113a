namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// The properties panel's view model: the selected clip's basic properties and the sections
    /// that the engine's UpdateUI refreshes.
    /// </summary>
    public interface IPropertiesPanelViewModel
    {
    }
}
