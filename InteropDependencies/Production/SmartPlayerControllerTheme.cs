namespace InteropDependencies.Production
{
    /// <summary>
    /// Look of the interactive player's controller.
    /// </summary>
    public enum SmartPlayerControllerTheme
    {
        Dusk,
        Dawn
    }
}
