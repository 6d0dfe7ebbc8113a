/*
 * Named export preset; ToString returns DisplayName, so bound list controls display that text.
 */
namespace WPFCommonFiles.Exporter;

public class ExporterPreset
{
    public string DisplayName { get; set; }

    public override string ToString() => DisplayName;
}
