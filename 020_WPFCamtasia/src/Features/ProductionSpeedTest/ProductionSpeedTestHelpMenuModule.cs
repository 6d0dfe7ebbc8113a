/*
 * Supplies a help menu module whose item list starts with exactly one entry, labelled by a
 * resource string and running the command passed in.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCamtasia.Extensibility.HelpMenu;
using WPFCommonFiles.Extensibility;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Features.ProductionSpeedTest
{
	public class ProductionSpeedTestHelpMenuModule : IHelpMenuModule
	{
		public List<IExtensionMenuItemModule> MenuItems
		{
			get { return _menuItems; }
		}
		/// <summary>
		/// MenuItems returns this same list rather than a copy, so a caller that adds items changes
		/// this module's list.
		/// </summary>
		private readonly List<IExtensionMenuItemModule> _menuItems = new List<IExtensionMenuItemModule>();

		public ProductionSpeedTestHelpMenuModule(RelayCommand command)
		{
			var productionSpeedTestMenuModule = new ExtensionMenuItemBase(Resources.IDS_Production_Speed_Test, command);
			_menuItems.Add(productionSpeedTestMenuModule);
		}
	}
}
