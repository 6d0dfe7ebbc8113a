/*
 * Prism event sent through the event aggregator with a single string as its payload.
 */
using System;
using Prism.Events;

#nullable enable

namespace WPFCommonFiles.Web
{
    public class WebViewWebMessageReceived : PubSubEvent<String>
    {
    }
}
