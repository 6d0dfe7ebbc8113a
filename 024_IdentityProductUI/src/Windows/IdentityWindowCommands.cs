/*
 * Routed commands with empty display text, fixed names and this class as owner type.
 * IdentityWindow has handlers named after them: cancel ends with Canceled, close with Closed, and
 * cancel-key steps back from key entry or closes.
 */
using System.Windows.Input;

namespace Identity.Product.UI.Windows;

public static class IdentityWindowCommands
{
    public static readonly ICommand CancelCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("cancelcmd"), typeof(IdentityWindowCommands));
    /// <summary>
    /// Leaves key entry for the prior state, or closes when the window opened on key entry.
    /// </summary>
    public static readonly ICommand CancelKeyCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("cancelkeycmd"), typeof(IdentityWindowCommands));
    public static readonly ICommand CloseCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("closecmd"), typeof(IdentityWindowCommands));
    /// <summary>
    /// Its parameter is an anchor string such as #BuyCommand, which InternalAnchorCommandExecute
    /// matches to a view model action.
    /// </summary>
    public static readonly ICommand InternalAnchorCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("anchorcmd"), typeof(IdentityWindowCommands));
    /// <summary>
    /// Both help commands forward to the view model commands of the same names, passing the window.
    /// </summary>
    public static readonly ICommand NeedHelpCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("needhelpcmd"), typeof(IdentityWindowCommands));
    public static readonly ICommand LeaseExpiredNeedHelpCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("leaseexpiredneedhelpcmd"), typeof(IdentityWindowCommands));
    public static readonly ICommand SubscriptionExpiredLearnMoreCommand = new RoutedUICommand(string.Empty, NeverTranslateNS.NeverTranslateClass.NeverTranslate("subscriptionexpiredlearnmorecommand"), typeof(IdentityWindowCommands));
}
