/*
 * Switches what the properties panel shows: on a selection change, to a media tab, or to one
 * effect given by category and model name. ScrollToBottom is a settable flag.
 */
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IPropertiesPanelViewChanger
    {
        void OpenPropertiesPanelOnSelectionChange(UpdateUIEventArgs updateUIArgs);
        void ChangeMediaView(MediaTabType mediaTabType);
        void ChangeMediaViewForEffect(string effectCategoryName, string effectModelName);

        bool ScrollToBottom { get; set; }
    }
}
