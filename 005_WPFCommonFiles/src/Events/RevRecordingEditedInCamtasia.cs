using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when a recording is being edited in Camtasia.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RevRecordingEditedInCamtasia : PubSubEvent { }
}
