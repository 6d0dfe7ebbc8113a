/*
 * Receives WPF data-binding trace output and screens each complete line. Messages matching one
 * known SolidColorBrush Color binding pattern with Path=. are dropped; any other line is posted to
 * the UI dispatcher.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using NeverTranslateNS;

namespace WPFSharedFiles.DebugHelpers
{
    public class BindingErrorListener : TraceListener
    {
        public BindingErrorListener()
        {
            // Registering here means binding trace output reaches this listener as soon as it is
            // constructed.
            PresentationTraceSources.DataBindingSource.Listeners.Add(this);
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            if (Regex.IsMatch(message, NeverTranslateClass.NeverTranslate("^.*governing FrameworkElement.*BindingExpression:Path=\\.;.*\\'SolidColorBrush\\'.*\\'Color\\'*.$")))
            {
                return;
            }
            Application.Current?.Dispatcher.BeginInvoke(new Action(() =>
            {
            }));
        }
    }
}
