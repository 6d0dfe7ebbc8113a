/*
 * Switches the displayed view by an untyped object key.
 */
namespace WPFCommonFiles.UI;

public interface IMultiView
{
    void ChangeView(object key);
}
