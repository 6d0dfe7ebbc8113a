/*
 * Builds a context menu bound to the main window view model, placing extra options above the
 * menu's own XAML items. Each option with a non-empty display name becomes an item that sends that
 * option to PreviewContextMenuCommand.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using InteropDependencies;
using WPFCamtasia.Helpers;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI;

public partial class MediaContextMenu
{
	public MediaContextMenu(IMainWindowViewModel vm, IEnumerable<PreviewContextMenuItemID> additionalOptions)
	{
		DataContext = vm;
		InitializeComponent();

		// Insert any additional options
		if(additionalOptions != null && additionalOptions.Any())
		{
			// Every insert goes to index 0, so the separator ends up below the new items and the
			// options appear reversed. For options [A, B], the menu reads B, A, separator. The
			// separator is still added if every name is empty.
			Items.Insert(0, new Separator());

			foreach(PreviewContextMenuItemID item in additionalOptions)
			{
				string displayName = PreviewContextMenuHelper.ToDisplayString(item);
				if(!string.IsNullOrEmpty(displayName))
				{
					Items.Insert(0, new MenuItem
					                {
					                	Header           = displayName,
					                	Command          = vm.PreviewContextMenuCommand,
					                	CommandParameter = item
					                });
				}
			}
		}
	}
}
