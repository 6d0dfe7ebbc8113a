/*
 * Exposes a single event that carries ExecuteJavaScriptEventArgs.
 */
using System;

namespace WPFCommonFiles.Web
{
    public interface IJavaScriptExecutor
    {
        event EventHandler<ExecuteJavaScriptEventArgs> RequestExecuteJavaScript;
    }
}
