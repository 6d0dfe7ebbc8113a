/*
 * Kinds of share destination that an accessory entry carries and that activation dispatches on.
 */
namespace WPFCamtasia.DataTypes
{
    public enum AccessoryType
    {
        File,
        Relay,
		GoogleDrive,
		Screencast,
		Vimeo,
		Plugin,
		Exporter,
    }
}
