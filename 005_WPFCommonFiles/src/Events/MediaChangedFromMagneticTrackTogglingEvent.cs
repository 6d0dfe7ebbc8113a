using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we have set magnetic track and media enabled or disabled differently enough to cause the control to be reset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class MediaChangedFromMagneticTrackTogglingEvent : PubSubEvent { }
}
