namespace TorroTro
{
    /// <summary>
    /// The update server's answer to a check for updates: what a download of the update starts from.
    /// </summary>
    public class UpdateResponse
    {
    }
}
