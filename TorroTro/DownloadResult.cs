namespace TorroTro
{
    /// <summary>
    /// A downloaded update: what the editor queues to install when it exits.
    /// </summary>
    public class DownloadResult
    {
    }
}
