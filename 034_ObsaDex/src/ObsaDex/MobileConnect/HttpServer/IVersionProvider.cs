namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// The versions of the phone-to-computer protocol that this server speaks.
    /// </summary>
    public interface IVersionProvider
    {
        int GetCurrent();

        /// <summary>
        /// The oldest version a phone may use.
        /// </summary>
        int GetMinimum();
    }
}
