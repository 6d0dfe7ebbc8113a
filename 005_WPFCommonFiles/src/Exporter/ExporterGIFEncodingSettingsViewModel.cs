/*
 * Builds one loop item for each value in ExporterDefines.ValidGifLoop and keeps
 * GIFEncodingData.Loop pointing at an item from that list. LoadFrom copies the frame rate and maps
 * the saved loop count back to the matching list item.
 */
using System.Collections.Generic;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterGIFEncodingSettingsViewModel : ExporterSettingsViewModel
    {
        public ExporterGIFEncodingData GIFEncodingData
        {
            get;
        } = new ExporterGIFEncodingData();

        public override ExporterSettingsData SettingsData
        {
            get { return GIFEncodingData; }
        }

        public List<ExporterGIFLoopItem> LoopCollection
        {
            get;
            private set;
        } = new List<ExporterGIFLoopItem>();

        public ExporterGIFEncodingSettingsViewModel()
        {
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Encoding;            

            LoopCollection = new List<ExporterGIFLoopItem>();
            foreach (int loop in ExporterDefines.ValidGifLoop)
            {
                LoopCollection.Add(new ExporterGIFLoopItem
                {
                    LoopCount = loop,
                });
            }

            // Needs at least one valid loop value; with an empty list this index throws.
            GIFEncodingData.Loop = LoopCollection[0];
        }

        public void LoadFrom(ExporterGIFEncodingData encodingData)
        {
            GIFEncodingData.FrameRate = encodingData.FrameRate;
            // A saved count that is not in the list gives null, and the first item is used
            // instead.
            var currentTabLoopItem = LoopCollection.Find(l => l.LoopCount == encodingData.Loop.LoopCount);
            GIFEncodingData.Loop = currentTabLoopItem ?? LoopCollection[0];
        }
    }
}
