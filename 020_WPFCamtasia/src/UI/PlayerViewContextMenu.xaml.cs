/*
 * Context menu for the player view, bound to the main window view model. Extra options are stacked
 * above the XAML-defined items, and each one calls PreviewContextMenuCommand with its own ID as
 * the parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using InteropDependencies;
using WPFCamtasia.Helpers;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI;

public partial class PlayerViewContextMenu
{
	public PlayerViewContextMenu(IMainWindowViewModel vm, IEnumerable<PreviewContextMenuItemID> additionalOptions)
	{
		DataContext = vm;
		InitializeComponent();

		// Insert any additional options
		if(additionalOptions != null && additionalOptions.Any())
		{
			// Insertion at index 0 keeps the separator beneath every added option and reverses
			// their order. Given [A, B], the result is B, A, separator. Options whose display
			// string is empty are skipped, but the separator stays.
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
