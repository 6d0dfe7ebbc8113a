using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ObsaDex.ExtensibilityFramework.Camtasia;

namespace WPFCamtasia.Extensibility
{
	/// <summary>
	/// Does the logic for extending a menu.
	/// </summary>
	/// <remarks>Separated out so we could have the logic covered by unit tests.</remarks>
	public class MenuExtenderBehaviorLogic
	{
		public void ExtendMenu(IEnumerable<IExtensionMenuItemModule> modules, IList itemCollectionToExtend)
		{
			if (modules == null)
			{
				throw new System.ArgumentNullException(nameof(modules));
			}
			if (itemCollectionToExtend == null)
			{
				throw new System.ArgumentNullException(nameof(itemCollectionToExtend));
			}
			// With no modules the search is skipped, so no extra separator is inserted.
			if (modules.Any())
			{
				int index = FindIndexToExtendFrom(itemCollectionToExtend);
				if (index != -1)
				{
					foreach (var module in modules)
					{
						// Each module goes at the running index, which keeps module order. For
						// example, a marker at 3 puts the new separator at 3 and the modules at 4,
						// 5 and onward.
						itemCollectionToExtend.Insert(index, new MenuItem { Header = module.Text, Command = module.Command });
						index++;
					}
				}
			}
		}

		private int FindIndexToExtendFrom(IList itemCollectionToExtend)
		{
			int index = -1;
			for (var i = 0; i < itemCollectionToExtend.Count; i++)
			{
				// Only the first marker is used; the loop stops after it.
				if (itemCollectionToExtend[i] is PluginMenuItemSeparator)
				{
					//The separator we find cannot be reused, we need to insert another separator, to separate
					//our extending menu items from the menu item left of the separator
					itemCollectionToExtend.Insert(i, new Separator());
					index = i + 1; //The next line is where we want to start an extension
					break;
				}
			}

			return index;
		}
	}

	/// <summary>
	/// Empty class used as marker for where in the XAML defined menu
	/// we do the extending of the menu.
	/// </summary>
	internal class PluginMenuItemSeparator : Separator
	{}
}
