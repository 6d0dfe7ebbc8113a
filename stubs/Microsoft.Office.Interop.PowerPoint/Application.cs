// Stand-in for the PowerPoint interop: the PowerPoint application.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// The PowerPoint application; here a plain stand-in that only opens presentations.
    /// </summary>
    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();
    }
}
