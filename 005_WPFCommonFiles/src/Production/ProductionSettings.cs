/*
 * Holds one plugin production's settings, from which the video and caption file paths are derived
 * inside ProductionFolder, and checks that name, folder and output size are set.
 */
using System.IO;
using System.Windows;

namespace WPFCommonFiles.Production
{
    public class ProductionSettings
    {
        public string ProjectName { get; set; }
        public string ProductionFolder { get; set; }
        public Size OutputDimensions { get; set; }
        public bool OutputCaptions { get; set; }
        public bool NeedOutputMarkers { get; set; }
        public bool NeedInjectXML { get; set; }
        public int FrameRate { get; set; }
        /// <summary>
        /// Key frames per this many seconds, multiplied by FrameRate to give a frame interval.
        /// </summary>
        public int KeyFrameRate { get; set; } = 2;
        public string TableOfContents { get; set; } = string.Empty;
        public string VideoFilePath => Path.Combine(ProductionFolder, NeverTranslateNS.NeverTranslateClass.NeverTranslate(ProjectName + ".mp4"));
        public string CaptionsFilePath => Path.Combine(ProductionFolder, NeverTranslateNS.NeverTranslateClass.NeverTranslate(ProjectName + ".srt"));
        public bool IsValid()
        {
            // Whitespace names or folders and default or empty sizes all fail, so the derived
            // paths are only used after this passes.
            if (string.IsNullOrWhiteSpace(ProjectName) ||
                string.IsNullOrWhiteSpace(ProductionFolder) ||
                OutputDimensions == default ||
                OutputDimensions == Size.Empty)
            {
                return false;
            }
            return true;
        }
    }
}
