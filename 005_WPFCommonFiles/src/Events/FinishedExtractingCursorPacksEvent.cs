using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we finished extracting the cursor pack from the editor. It is used to launch the editor initially.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FinishedExtractingCursorPacksEvent : PubSubEvent { }
}
