/*
 * App context that hands out a tab factory building quick-properties tab content, an extension
 * TabItem and a section header Grid; the two enums name file categories and media view states.
 */
using System.Windows;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework;

namespace WPFCamtasia.Features.QuickProperties
{
    public interface ICreateQuickPropertiesContext : IAppContext
    {
        IQuickPropertiesTabFactory GetTabFactory();
    }

    public interface IQuickPropertiesTabFactory
    {
        UIElement CreateTabUIElement();

        TabItem CreateExtensionTabItem();

        Grid CreateSectionHeaderControl();

    }

    public enum FileCategories
    {
        Visual,
        Audio
    }

    public enum QuickPropertyMediaViewStates
    {
        ImportMedia,
        MissingMedia,
        OnlineMedia
    }
}
