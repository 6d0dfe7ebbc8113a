/*
 * Mutable record of where an export started, its destination, and whether only a selection is
 * being produced.
 */
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Production
{
    public class ProductionOriginInfo : IProductionOriginInfo
    {
        public ExportOrigin ExportOrigin { get; set; }
        public Destination Destination { get; set; }
        public bool IsProducingSelection { get; set; }
    }
}
