using WPFCommonFiles.WindowWrappers;

namespace WPFCommonFiles.Preview
{
    /// <summary>
    /// Supplies the owner of the streaming preview window; the manager calls it once when it is built.
    /// </summary>
    public delegate IWindowOwner GetStreamingPreviewWindowOwner();
}
