/*
 * Wraps a GIF loop count for display: ToString gives the infinite-loop resource text for zero or
 * any negative count, and otherwise the number itself, e.g. 3 shows as "3".
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterGIFLoopItem
    {
        public int LoopCount
        {
            get;
            set;
        }

        private string DisplayName()
        {
            const int InfiniteLoopCount = 0;
            if (LoopCount <= InfiniteLoopCount)
            {
                return Resources.IDS_Exporter_Dialog_Encoding_Infinite;
            }
            return LoopCount.ToString();
        }

        public override string ToString()
        {
            return DisplayName();
        }
    }
}
