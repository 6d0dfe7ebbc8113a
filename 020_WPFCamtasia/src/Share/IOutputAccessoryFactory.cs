using WPFCamtasia.ViewModel;

namespace WPFCamtasia.Share
{
    /// <summary>
    /// This interface abstracts the logic for creating an output accessory from that accessory's requirements and dependencies.
    /// </summary>
    public interface IOutputAccessoryFactory
    {
        /// <summary>
        /// Creates the local output accessory.
        /// </summary>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreateLocalAccessory();

        /// <summary>
        /// Creates the exporter output accessory.
        /// </summary>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreateExporterAccessory();

        /// <summary>
        /// Creates the screencast output accessory.
        /// </summary>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreateScreencastAccessory();

        /// <summary>
        /// Creates the vimeo output accessory.
        /// </summary>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreateVimeoAccessory();

        /// <summary>
        /// Creates the Google Drive output accessory.
        /// </summary>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreateGoogleDriveAccessory();

        /// <summary>
        /// Creates the Plugin output accessory.
        /// </summary>
        /// <param name="pluginName">The plugin name.</param>
        /// <param name="pluginId">The plugin id.</param>
        /// <returns>AccessoryViewModel.</returns>
        AccessoryViewModel CreatePluginAccessory(string pluginName, string pluginId);
    }
}
