/*
 * Routed close command, owned by AccountWindowCommands, with empty display text and a fixed name.
 */
using System.Windows.Input;

namespace Identity.Product.UI.Windows;

public static class AccountWindowCommands
{
    public static readonly ICommand CloseCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("closecmd"), typeof(AccountWindowCommands));
}
