/*
 * Carries a script to run and lets a handler write back its Result, which stays null until set.
 */
using System;

#nullable enable

namespace WPFCommonFiles.Web
{
    public class ExecuteJavaScriptEventArgs : EventArgs
    {
        public string JavaScript { get; }
        public string? Result { get; set; }

        public ExecuteJavaScriptEventArgs(String javaScript)
        {
            JavaScript = javaScript;
        }
    }
}
