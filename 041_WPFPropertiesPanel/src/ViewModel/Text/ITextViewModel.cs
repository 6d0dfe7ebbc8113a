/*
 * Declares a text panel with an Initialize step and an update entry point that takes text update
 * event arguments.
 */
namespace WPFPropertiesPanel.ViewModel.Text
{
    using InteropDependencies.Annotations;
    using TextUpdateEventArgs = WPFCommonFiles.TextUpdateEventArgs;

    public interface ITextViewModel
    {
        void Initialize();

        void UpdateTextProperties(TextUpdateEventArgs args);
    }
}
