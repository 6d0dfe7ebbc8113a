/*
 * A single parameterless Launch entry point for the quick property editor.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    public interface IQuickPropertyEditorLauncher
    {
        void Launch();
    }
}
