/*
 * Declares one call that fills in the AI labeling settings of an export.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.C2PA
{
    public interface IAIContentLabelingConfigurator
    {
        void ConfigureAIExporterSettings(AIExporterSettings exporterSettings);
    }
}
