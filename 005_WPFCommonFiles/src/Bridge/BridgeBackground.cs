using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using Identifier = System.String;

namespace WPFCommonFiles.Bridge
{
    public class BridgeBackground
    {
        public BridgeBackground(string filePath, IEnumerable<(string, Color)> colorNamesAndValues)
        {
            FilePath = filePath;
            ColorNamesAndValues = colorNamesAndValues;
            // The id comes from the path, so two backgrounds with the same folder and file name
            // share an id.
            Id = GetId(filePath);
        }

        /// <summary>
        /// Unique identifier for this background
        /// </summary>
        public Identifier Id { get; }

        /// <summary>
        /// The full path to the file containing this background. Currently an image file, but could also be animation file or lottie background file
        /// </summary>
        public string FilePath { get; }

        /// <summary>
        /// This helps us aggregate the two color type backgrounds into one item in the UI
        /// </summary>
        public IEnumerable<(string Name, Color Value)> ColorNamesAndValues { get; }

        private Identifier GetId(string filePath)
        {
            // For things like color backgrounds the ids should be exported as ColorPreset/PurpleThree.jpg.
            // These images have the same names across sets, so we can't just store the name as the id.
            // Remove the filename from filepath, this gives the category name
            return Path.Combine(Path.GetFileName(Path.GetDirectoryName(filePath)), Path.GetFileName(filePath)).ToLower();
        }
    }
}
