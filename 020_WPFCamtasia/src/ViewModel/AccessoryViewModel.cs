/*
 * Holds the display data for one output accessory. Icon URIs, title and automation id are plain
 * auto-properties, while accessory type and plugin id are stored in backing fields and assigned
 * only through the base class's SetProperty.
 */
using System;
using WPFCamtasia.DataTypes;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.ViewModel
{
    public class AccessoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Defaults to empty instead of null, so readers get a string even when the creator never
        /// sets it.
        /// </summary>
        public string AutomationId { get; set; } = string.Empty;

        public Uri IconUri { get; set; }

        public Uri SmallIconUri { get; set; }

        public string Title { get; set; }

        private AccessoryType _accessoryType;

        public AccessoryType AccessoryType
        {
            get
            {
                return _accessoryType;
            }

            set
            {
                SetProperty(ref _accessoryType, value, nameof(AccessoryType));
            }
        }

        private string _pluginId;

        public string PluginId
        {
            get
            {
                return _pluginId;
            }

            set
            {
                SetProperty(ref _pluginId, value, nameof(PluginId));
            }
        }
    }
}
