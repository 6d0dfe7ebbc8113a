// Stand-in for the PowerPoint interop: the slide interface.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// A slide: its number in the show, its shapes, and its export to a picture.
    /// </summary>
    public interface _Slide
    {
        int SlideNumber { get; }

        Shapes Shapes { get; }

        void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight);
    }
}
