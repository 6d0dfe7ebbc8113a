namespace WPFCommonFiles.Events
{
    using System.Diagnostics.CodeAnalysis;
    using Prism.Events;

    /// <summary>
    /// Represents the method that will handle the LaunchEditorFromLauncher.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LaunchEditorFromLauncherEvent : PubSubEvent 
    {
    }
}
