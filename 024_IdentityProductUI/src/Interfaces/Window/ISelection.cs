/*
 * Window that exposes the chosen item as a settable string.
 */
namespace Identity.Product.UI.Interfaces.Window
{
    public interface ISelection : IWindow
    {
        string SelectedItem { get; set; }
    }
}
