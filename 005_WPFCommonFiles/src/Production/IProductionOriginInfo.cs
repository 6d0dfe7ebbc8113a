/*
 * Settable record of an export's origin, its destination, and whether only a selection is
 * produced.
 */
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Production
{
    public interface IProductionOriginInfo
    {
        ExportOrigin ExportOrigin { get; set; }
        
        Destination Destination { get; set; }

        bool IsProducingSelection { get; set; }
    }
}
