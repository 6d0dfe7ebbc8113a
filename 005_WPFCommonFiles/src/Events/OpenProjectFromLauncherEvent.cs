namespace WPFCommonFiles.Events
{
    using System.Diagnostics.CodeAnalysis;
    using Prism.Events;

    /// <summary>
    /// Represents the method that will handle the OpenProjectFromLauncher.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OpenProjectFromLauncherEvent : PubSubEvent<string> 
    {
    }
}
