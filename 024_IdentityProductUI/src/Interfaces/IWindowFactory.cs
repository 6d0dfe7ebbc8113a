/*
 * Creates the window for a given WindowType: account, identity or selection.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum WindowType
    {
        Account,
        Identity,
        Selection,
    }

    public interface IWindowFactory
    {
        IWindow GetWindow(WindowType type);
    }
}
