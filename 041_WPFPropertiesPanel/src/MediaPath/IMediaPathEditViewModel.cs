namespace WPFPropertiesPanel.MediaPath
{
    /// <summary>
    /// Contract of the motion-path editing view model; nothing calls through it yet, so it holds
    /// no members.
    /// </summary>
    public interface IMediaPathEditViewModel
    {
    }
}
