using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCommonFiles.ViewModel;

/// <summary>
/// Command (in binding terms only!) That requires asynchronous operations to work must use <see cref="ICommandSelectReceiver"/> as its datacontext.
/// </summary>
/// <remarks>This method was implemented to help automatic prevention for possible double clicks and reentrancy issues when binding to buttons for commands that modify data.
/// See <see cref="Button"/> and WPFCommonFiles ButtonBase.DoubleClickGuard.cs</remarks>
public interface ICommandSelectReceiver
{
    /// <summary>
    /// Sets the data required for a command to execute.
    /// </summary>
    /// <param name="data">Any data that's required for the command to execute. Typically set through <see cref="ICommand"/>'s CommandParameter</param>
    void CommandSelected(object data);
}
