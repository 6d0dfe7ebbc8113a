namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// Purchase actions the licensing views hand to the account controller.
    /// </summary>
    public interface IProductAction
    {
        void Purchase();

        void RenewSubscription();
    }
}
