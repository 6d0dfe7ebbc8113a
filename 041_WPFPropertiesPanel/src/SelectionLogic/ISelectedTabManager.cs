using System;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.SelectionLogic
{
    /// <summary>
    /// Picks the properties panel's tab from the selection and from the tab the user or an
    /// applied effect chose last.
    /// </summary>
    public interface ISelectedTabManager
    {
        event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;

        MediaTabType GetCurrentTab();
        void SetManuallySelectedTab(MediaTabType mediaTabType);
        void SetManuallySelectedTabForEffect(string effectCategoryName, string effectModelName);
        void ResetManuallySelectedTab();
        void SetSelectedTab();
    }
}
