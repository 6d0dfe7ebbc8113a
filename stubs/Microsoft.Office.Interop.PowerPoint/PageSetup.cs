// Stand-in for the PowerPoint interop: the page setup of a presentation.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The slide size in points.
    /// </summary>
    public class PageSetup
    {
        internal PageSetup(float slideWidth, float slideHeight)
        {
            SlideWidth = slideWidth;
            SlideHeight = slideHeight;
        }

        public float SlideWidth { get; }

        public float SlideHeight { get; }
    }
}
