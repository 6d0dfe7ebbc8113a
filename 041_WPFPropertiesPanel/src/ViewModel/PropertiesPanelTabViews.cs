using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// Tab indexes of the properties panel that the editing state follows; they are the indexes of
    /// the matching MediaTabType tabs.
    /// </summary>
    public enum PropertiesPanelTabViews
    {
        Audio = (int)MediaTabType.AudioEffects,
        Cursor = (int)MediaTabType.CursorAndPath
    }
}
