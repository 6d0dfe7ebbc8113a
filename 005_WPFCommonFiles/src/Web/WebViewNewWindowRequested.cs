/*
 * Prism event sent through the event aggregator with a pair of strings as its payload.
 */
using Prism.Events;
using System;
using System.Reflection.Metadata.Ecma335;

#nullable enable

namespace WPFCommonFiles.Web
{
    public class WebViewNewWindowRequested : PubSubEvent<ValueTuple<String, String>>
    {
    }
}
