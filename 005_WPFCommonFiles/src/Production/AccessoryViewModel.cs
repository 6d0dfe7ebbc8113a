/*
 * Export choice view model that adds what kind of accessory it is and a plugin identifier to the
 * shared export-item data; both raise change notifications through SetProperty.
 */
using System.Diagnostics.CodeAnalysis;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Production
{
    public class AccessoryViewModel : ExportItem
    {
        private AccessoryType _accessoryType;

        public AccessoryType AccessoryType
        {
            get { return _accessoryType; }
            set { SetProperty(ref _accessoryType, value); }
        }

        private string _pluginId;

        public string PluginId
        {
            get { return _pluginId; }
            set { SetProperty(ref _pluginId, value); }
        }
    }
}
