using System.Windows.Media.Imaging;

namespace InteropDependencies.Bridge
{
    /// <summary>
    /// One layout the bridge window offers, as the engine describes it.
    /// </summary>
    public class LayoutInfo
    {
        public string Id { get; set; }

        public BitmapSource Thumbnail { get; set; }

        /// <summary>
        /// The name of the canvas shape the layout is made for, such as "vertical".
        /// </summary>
        public string Aspect { get; set; }

        public BridgeLayoutCategory Category { get; set; }
    }
}
