/*
 * Extends the timeline media args with a callout's file name, friendly name, text on the callout
 * and callout type.
 */
using InteropDependencies.Annotations;
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
    public class CalloutChangedArgs : TimelineMediaEventArgs
    {
        public string FileName { get; set; }
        public string FriendlyName { get; set; }
        public string TextOnCallout { get; set; }
        public CalloutType Type { get; set; }
    }
}
