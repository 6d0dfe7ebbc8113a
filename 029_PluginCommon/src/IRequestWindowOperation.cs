using System;

namespace PluginCommon
{
    /// <summary>
    /// Lets a view model ask its window to come to the front or close with a result.
    /// </summary>
    internal interface IRequestWindowOperation
    {
        // Event to bring the Window to the front of the activation order.
        event Action RequestForeground;

        // Event to close the Window.
        event Action<UI.PluginDialogResult> RequestClose;
    }
}
