/*
 * Routed close and continue commands with empty display text and fixed names; BrandedMessageWindow
 * closes on both, setting a true dialog result for continue.
 */
using System.Windows.Input;

namespace Identity.Product.UI.Windows;

public static class BrandedMessageWindowCommands
{
    public static readonly ICommand CloseCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("closecmd"), typeof(BrandedMessageWindowCommands));
    public static readonly ICommand ContinueCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("continuecmd"), typeof(BrandedMessageWindowCommands));
}
