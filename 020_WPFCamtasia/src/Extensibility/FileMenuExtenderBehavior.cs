using System.Collections.Generic;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.Extensibility;

namespace WPFCamtasia.Extensibility
{
	/// <summary>
	/// Used to attach a menu to a separator by duck typing Items of the ItemsControl that are actually of type PluginMenuItemSeparator
	/// in XAML.
	/// </summary>
	/// <remarks>
	/// Duck typing is used to avoid referencing WPF in a PCL if the plugin uses one.
	/// It doesn't work properly with ({Binding {RelativeSource {x:Type ItemsControl}}, Path=ItemsSource), as the Items
	/// aren't yet extended before the menu is shown for the first time, resulting in the reference being broken since the
	/// new collection has a different instance.
	/// </remarks>
	internal class FileMenuExtenderBehavior : BaseExtenderBehavior<MenuItem, IExtensionMenuItemModule>
	{
		/// <summary>
		/// Modules go into the menu's live Items after the PluginMenuItemSeparator. If the XAML
		/// declares no such marker, nothing is added.
		/// </summary>
		protected override void OnExtending(IEnumerable<IExtensionMenuItemModule> modules)
		{
			var menuBehaviorLogic = new MenuExtenderBehaviorLogic();
			menuBehaviorLogic.ExtendMenu(modules, AssociatedObject.Items);
		}
	}
}
