namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Checks the signature a phone puts on each call.
    /// </summary>
    public interface ICallSignature
    {
        bool IsValid(string signature, string timestamp);
    }
}
