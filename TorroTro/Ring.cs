namespace TorroTro
{
    /// <summary>
    /// The update channel a client follows; stored by its name in the editor's settings.
    /// </summary>
    public enum Ring
    {
        Release,
        GA,
        Delayed
    }
}
