namespace Identity.Product.Services.Interfaces
{
    public interface IMessageDisplayer
    {
        /// <summary>
        /// Returns whether the message was shown.
        /// </summary>
        bool ShowKeyNotFoundMessage();

        void ShowNoInternetMessage();

        void ShowOfflineActivationDisabledMessage();
    }
}
