namespace WPFPropertiesPanel.Utils
{
    /// <summary>
    /// The effects whose properties the panel reads by index; a member's name is the effect's name
    /// (the chroma key section passes nameof(ChromaKey) to the engine).
    /// </summary>
    public enum EffectPropertyIndexes
    {
        ChromaKey
    }
}
