/*
 * Supplies the six display strings of a two-sided watermark dialog: titles, bodies, and the
 * with-watermark and without-watermark labels.
 */
namespace WPFCommonFiles.Production
{
    public interface IExportWatermarkDlgStringProvider
    {
        string LeftTitle { get; }
        string LeftBody { get; }
        string RightTitle { get; }
        string RightBody { get; }
        string WithWatermark { get; }
        string WithoutWatermark { get; }
    }
}
