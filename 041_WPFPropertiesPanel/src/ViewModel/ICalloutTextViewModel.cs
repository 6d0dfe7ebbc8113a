/*
 * Declares two update entry points for a callout panel: one takes text changes, the other takes
 * auto-rotate and resize state, each as aliased event arguments.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using InteropDependencies.Annotations;
    using RemixCalloutEventArgs = WPFCommonFiles.RemixCalloutEventArgs;
    using TextUpdateEventArgs = WPFCommonFiles.TextUpdateEventArgs;

    public interface ICalloutTextViewModel
    {
        void UpdateTextProperties(TextUpdateEventArgs args);

        void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args);
    }
}
