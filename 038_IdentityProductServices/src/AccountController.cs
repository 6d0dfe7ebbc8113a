namespace Identity.Product.Services
{
    /// <summary>
    /// The public face of the account engine: the product builds one and drives sign-in, keys and
    /// trials through it; the work is done by AccountControllerImpl.
    /// </summary>
    public class AccountController
    {
        public enum ServerEnum
        {
            Development,
            Stage,
            Live,
            ObsaDexProduction,
        }

        public enum TokenEnum
        {
            Access,
            SignIn,
        }
    }
}
