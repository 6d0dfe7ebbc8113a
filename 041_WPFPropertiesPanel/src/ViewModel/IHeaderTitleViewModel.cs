/*
 * Declares a header with a title and a media name, refreshed from event arguments plus a flag
 * saying whether several items are selected.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using InteropDependencies.PropertiesPanel;
    using BasicEventArgs = WPFCommonFiles.BasicEventArgs;

    public interface IHeaderTitleViewModel
    {
        string HeaderTitle { get; set; }

        string MediaName { get; set; }

        void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect);
    }
}
