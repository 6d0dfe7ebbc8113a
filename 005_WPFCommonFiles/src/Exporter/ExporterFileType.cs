// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// Implicit values run from MP4 = 0 to WebM = 4, and reordering the members changes them.
    /// </summary>
    public enum ExporterFileType
    {
        MP4,
        GIF,
        M4A,
        MP4SmartPlayer,
        WebM
    }
}
