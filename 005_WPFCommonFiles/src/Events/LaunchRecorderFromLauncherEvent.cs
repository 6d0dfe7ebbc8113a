namespace WPFCommonFiles.Events
{
    using System.Diagnostics.CodeAnalysis;
    using Prism.Events;

    /// <summary>
    /// Represents the method that will handle the LaunchRecorderFromLauncher.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LaunchRecorderFromLauncherEvent : PubSubEvent
    {
    }
}
