namespace InteropDependencies.Nuevo
{
    /// <summary>
    /// The look of the smart player's controls.
    /// </summary>
    public enum SmartPlayerTheme
    {
        Dusk,
        Dawn
    }
}
