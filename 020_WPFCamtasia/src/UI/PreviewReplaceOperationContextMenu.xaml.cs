/*
 * Context menu offering the preview replace choices from the event args. Each choice with a
 * non-empty display name becomes an item calling PreviewReplaceCommand with that option, placed
 * above the XAML-defined items.
 */
using System.Linq;
using System.Windows.Controls;
using InteropDependencies;
using WPFCamtasia.Helpers;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.UI;

public partial class PreviewReplaceOperationContextMenu
{
	public PreviewReplaceOperationContextMenu(IMainWindowViewModel vm, ShowPreviewReplaceOperationContextMenuEventArgs args)
	{
		DataContext = vm;
		InitializeComponent();

		// Reversing and then inserting at index 0 keeps the original order. For [A, B], B is
		// inserted first and A goes above it, giving A, B.
		foreach(PreviewReplaceOption option in args.PreviewReplaceOptions.Reverse())
		{
			string displayName = PreviewContextMenuHelper.ToDisplayString(option);
			if(!string.IsNullOrEmpty(displayName))
			{
				Items.Insert(0, new MenuItem
				                {
				                	Header           = displayName,
				                	Command          = vm.PreviewReplaceCommand,
				                	CommandParameter = option
				                });
			}
		}
	}
}
