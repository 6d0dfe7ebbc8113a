namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Hands the bridge's media on to the editor.
    /// </summary>
    public interface IBridgeDelegator
    {
        void EditInCamtasia(string mediaFilePath);
    }
}
