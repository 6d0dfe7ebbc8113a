namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// What a behavior phase animates (the whole object or each character), read from and written to the engine as an int. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum BehaviorRenderType
    {
        None,
        Unknown,
        Mixed,
        Object,
        PerCharacter,
        All,
        RenderAcrossWholeEffect,
        Selection
    }
}
