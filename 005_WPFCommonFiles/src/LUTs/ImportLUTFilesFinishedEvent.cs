/*
 * Payload-free Prism event that the LUT importer publishes when an import batch ends in any way.
 */
using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.LUTs
{
    [ExcludeFromCodeCoverage]
    public class ImportLUTFilesFinishedEvent : PubSubEvent
    {
    }
}
