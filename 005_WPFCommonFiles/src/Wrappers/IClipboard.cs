/*
 * Wraps a clipboard check for whether text is present.
 */
namespace WPFCommonFiles.Wrappers;

public interface IClipboard
{
    bool ContainsText();
}
