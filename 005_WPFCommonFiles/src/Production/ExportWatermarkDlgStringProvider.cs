/*
 * Supplies the texts of a watermark choice dialog from localized resources: a title and body for
 * each of two sides, plus the labels for exporting with and without the watermark. Each title is
 * rebuilt on every read by filling fixed product and edition names into a resource format string.
 * The right body and both labels are returned exactly as stored.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Production
{
    public class ExportWatermarkDlgStringProvider : IExportWatermarkDlgStringProvider
    {
        public string LeftTitle
        {
            get
            {
                return string.Format(Resources.IDS_ExportWatermark_CamtasiaEditor_Free_Title, "Camtasia Editor", "Free");
            }
        }

        public string LeftBody
        {
            get
            {
                return string.Format(Resources.IDS_ExportWatermark_CamtasiaEditor_Free_Body);
            }
        }

        public string RightTitle
        {
            get
            {
                return string.Format(Resources.IDS_ExportWatermark_Camtasia_Subscription_Title, "Camtasia");
            }
        }

        public string RightBody
        {
            get
            {
                return Resources.IDS_ExportWatermark_Camtasia_Subscription_Body;
            }
        }

        public string WithWatermark => Resources.IDS_ExportWatermark_Export_With_Watermark;

        public string WithoutWatermark => Resources.IDS_ExportWatermark_Export_Without_Watermark;
    }
}
