/*
 * A Prism pub/sub event that delivers a single IntPtr value to each of its subscribers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Prism.Events;

namespace CamtasiaRecorder.Events
{
    [ExcludeFromCodeCoverage]
    public class MaskableWindowIsShownEvent : PubSubEvent<IntPtr>
	{
    }
}
