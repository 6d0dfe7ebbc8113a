/*
 * Exposes a read-write IsSelected flag.
 */
namespace WPFCommonFiles.ViewModel;

public interface ISelectableViewModel
{
    bool IsSelected { get; set; }
}
