namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Says which files a phone may send.
    /// </summary>
    public interface IFileAllowList
    {
        bool IsValid(string fileName);
    }
}
