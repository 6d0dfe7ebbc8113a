namespace InteropDependencies.Production
{
    /// <summary>
    /// Version of the e-learning package standard a produced course follows.
    /// </summary>
    public enum SCORMVersion
    {
        OnePointTwo,
        SecondEdition,
        ThirdEdition,
        FourthEdition
    }
}
