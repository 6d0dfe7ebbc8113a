/*
 * Declares the routed commands that SignInWindow binds handlers to. Each has empty text, its own
 * name and this class as owner, so the handlers for a command come from whichever element's
 * bindings the routing reaches.
 */
using System.Windows.Input;

namespace Identity.Product.UI.Windows
{
    public static class SignInWindowCommands
    {
        /// <summary>
        /// Its handlers try browser history first and fall back to PriorViewCommand.
        /// </summary>
        public static readonly ICommand BackCommand = new RoutedUICommand(string.Empty, "backcmd", typeof(SignInWindowCommands));

        #region Public Fields

        public static readonly ICommand CancelCommand = new RoutedUICommand(string.Empty, "cancelcmd", typeof(SignInWindowCommands));

        #endregion

        /// <summary>
        /// Goes back when possible, and otherwise closes with a positive result.
        /// </summary>
        public static readonly ICommand CancelEnterKeyCommand = new RoutedUICommand(string.Empty, "cancelkeycmd", typeof(SignInWindowCommands));

        public static readonly ICommand CloseCommand = new RoutedUICommand(string.Empty, "closecmd", typeof(SignInWindowCommands));

        /// <summary>
        /// Its parameter is an anchor string such as "#BuyCommand".
        /// </summary>
        public static readonly ICommand InternalAnchorCommand = new RoutedUICommand(string.Empty, "anchorcmd", typeof(SignInWindowCommands));

        #region Public Static Commands List

        public static readonly ICommand PriorViewCommand = new RoutedUICommand(string.Empty, "priorcmd", typeof(SignInWindowCommands));

        #endregion
    }
}
