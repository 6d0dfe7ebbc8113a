namespace WPFCommonFiles.Production
{
    /// <summary>
    /// Provides instances of classes which implement IOutputAccessoryViewModel.
    /// Needed so that we can make view models that use plugins without taking a dependency
    /// on the plugins.
    /// </summary>
    public interface IOutputAccessoryFactory
    {
        /// <summary>
        /// Create an output accessory for Camtasia exporter.
        /// </summary>
        AccessoryViewModel CreateExporterAccessory();

        /// <summary>
        /// Create an output accessory for the batch renderer.
        /// </summary>
        AccessoryViewModel CreateBatchAccessory();

        /// <summary>
        /// Create an output accessory for the requested plugin.
        /// </summary>
        /// <param name="pluginName">The name of the plugin passed in GetPluginName.</param>
        /// <param name="pluginIcon">The plugin's icon returned from GetPluginIcon. If null, uses a default icon.</param>
        AccessoryViewModel CreatePluginAccessory(string pluginName, System.Drawing.Bitmap pluginIcon);
    }
}
