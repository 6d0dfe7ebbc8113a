namespace Identity.Product.UI.Interfaces.Window
{
    /// <summary>
    /// The modeless account window.
    /// </summary>
    public interface IAccount : IWindow
    {
    }
}
