/*
 * Lets an object raise an event asking a web browser view to refresh.
 */
using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IWebBrowserRefreshTrigger
    {
        event EventHandler TriggerRefresh;
    }
}
