/*
 * An option in a combo box, exposing only the text shown for it.
 */
namespace WPFCommonFiles.Dialogs
{
    public interface IReusableContentComboBoxOption
    {
        string DisplayName { get; }
    }
}
