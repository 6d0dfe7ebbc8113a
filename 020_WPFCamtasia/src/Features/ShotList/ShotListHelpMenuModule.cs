/*
 * Supplies the help-menu entry for the shot list. It is one menu item with two labelled variants,
 * a new guide and an existing guide, and both run the same launch action but are logged under
 * different analytics event names. The feature's project monitor calls
 * SetUseAlternateMenuItemIfPossible to switch between the variants. Either variant opens or raises
 * the shot-list window through the shared window provider.
 */
using System.Collections.Generic;
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCamtasia.Extensibility.HelpMenu;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Extensibility;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Features.ShotList
{
    public class ShotListHelpMenuModule : IHelpMenuModule
    {
        private const string _shotlistCreatedFromHelpMenuEvent = "ShotlistCreatedFromHelpMenu";
        private const string _shotlistLaunchedFromHelpMenuEvent = "ShotlistLaunchedFromHelpMenu";
        private IAnalyticsAppContext _revulyticsAppContext;
        private IShotListWindowProvider _shotListWindowProvider;
        private ICommand _Command;
        private readonly List<IExtensionMenuItemModule> _menuItems = new List<IExtensionMenuItemModule>();
        public List<IExtensionMenuItemModule> MenuItems => _menuItems;

        public ShotListHelpMenuModule(IAnalyticsAppContext revulyticsAppContext, IShotListWindowProvider shotListWindowProvider)
        {
            _revulyticsAppContext = revulyticsAppContext;
            _shotListWindowProvider = shotListWindowProvider;

            _Command = new WPFCommonViewModel.Command.RelayCommand(LaunchShotListWindow, () => true);

            TrackedCommand shotListCreatedCommand = new TrackedCommand(_revulyticsAppContext, _Command, _shotlistCreatedFromHelpMenuEvent);
            // Both tracked commands wrap the same _Command, so they differ only in the event name
            // that is recorded.
            TrackedCommand untrackedShotListCommand = new TrackedCommand(_revulyticsAppContext, _Command, _shotlistLaunchedFromHelpMenuEvent);

            var menuItem = new ExtensionMenuItemModuleWithAlternate(
                new ExtensionMenuItemBase(Resources.IDS_Shotlist_New_Video_Guide, shotListCreatedCommand),
                new ExtensionMenuItemBase(Resources.IDS_ShotList_Open_Existing_Video_Guide, untrackedShotListCommand));

            _menuItems.Add(menuItem);
        }

        public void SetUseAlternateMenuItemIfPossible(bool useAlternate)
        {
            // Only items of the alternate-capable type are changed and any others are left alone.
            // For the single item added in the constructor, this sets its UseAlternate to the
            // monitor's value.
            foreach (IExtensionMenuItemModule menuItem in _menuItems)
            {
                if (menuItem is ExtensionMenuItemModuleWithAlternate extensionItem)
                {
                    extensionItem.UseAlternate = useAlternate;
                }
            }
        }

        /// <summary>
        /// Show builds a window if none exists; otherwise it brings the open window to the front.
        /// </summary>
        public void LaunchShotListWindow()
        {
            _shotListWindowProvider.Show();
        }
    }
}
