/*
 * Export routes; None is 0, so it is the value an unset ExportRoute holds.
 */
namespace WPFCommonFiles.Production
{
    public enum ExportRoute
    {
        None,
        Exporter,
        YouTube,
        MediaFile
    }
}
