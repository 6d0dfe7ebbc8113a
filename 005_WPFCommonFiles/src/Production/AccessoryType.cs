/*
 * Three output accessory kinds; Plugin is the default, 0.
 */
namespace WPFCommonFiles.Production
{
    public enum AccessoryType
    {
        Plugin,
        Exporter,
        Batch
    }
}
