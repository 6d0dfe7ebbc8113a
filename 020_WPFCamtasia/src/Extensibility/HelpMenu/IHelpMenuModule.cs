using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Extensibility.HelpMenu
{
    /// <summary>
    /// A feature module whose menu items go into the editor's help menu.
    /// </summary>
    public interface IHelpMenuModule : IMenuModule
    {
    }
}
