/*
 * The layout shapes a bridge can use, starting at RecordingSize = 0.
 */
namespace WPFCommonFiles.Bridge
{
    public enum BridgeSize
    {
        RecordingSize = 0,
        Wide,
        Vertical,
        Square
    }
}
