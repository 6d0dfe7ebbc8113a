namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// The tabs of the home window.
    /// </summary>
    public enum HomeTabID
    {
        Learn,
        Support,
        Agents
    }
}
