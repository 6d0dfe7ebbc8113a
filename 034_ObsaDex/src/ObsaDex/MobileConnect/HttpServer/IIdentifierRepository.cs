namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Knows the identifiers handed to phones in pairing QR codes.
    /// </summary>
    public interface IIdentifierRepository
    {
        bool Verify(string identifier);
    }
}
