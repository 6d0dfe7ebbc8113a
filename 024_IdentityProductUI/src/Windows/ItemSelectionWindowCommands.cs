/*
 * Defines the cancel and continue routed commands that the selection window handles. Both have
 * empty display text, and their names pass through NeverTranslate.
 */
using System.Windows;
using System.Windows.Input;

using NeverTranslateNS;

namespace Identity.Product.UI.Windows
{
	public static class ItemSelectionWindowCommands
	{
		public static readonly ICommand CancelCommand = new RoutedUICommand(string.Empty, "cancelcmd".NeverTranslate(), typeof(ItemSelectionWindowCommands));
		public static readonly ICommand ContinueCommand = new RoutedUICommand(string.Empty, "continuecmd".NeverTranslate(), typeof(ItemSelectionWindowCommands));
	}
}
