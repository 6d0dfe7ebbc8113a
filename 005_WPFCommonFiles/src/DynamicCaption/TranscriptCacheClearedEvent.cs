/*
 * Prism event with no payload, published by TranscriptCache.Reset after it clears the cache.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.DynamicCaption;

[ExcludeFromCodeCoverage]
public class TranscriptCacheClearedEvent : PubSubEvent;
