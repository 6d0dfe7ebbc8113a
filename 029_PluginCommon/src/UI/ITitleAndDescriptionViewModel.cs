/*
 * View-model contract for editing a title and a description, each with a character limit and
 * display labels, plus the plugin context the editor uses.
 */
using ObsaDex.ExtensibilityFramework.Plugins;

namespace PluginCommon.UI
{
    public interface ITitleAndDescriptionViewModel
    {
        int MaxTitleChars { get; }
        string Title { get; set; }
        string TitleText { get; }
        string Required { get; }

        int MaxDescriptionChars { get; }
        string Description { get; set; }
        string DescriptionText { get; }
        string DescriptionLimitIndicator { get; }

        IPluginContext PluginContext { get; }
    }
}
