namespace Identity.Product.UI
{
    /// <summary>
    /// The trial's extension state; CurrentlyExtendedTrial and PreviouslyExtendedTrial (1 and 2)
    /// mean an extension was used, None that it never was.
    /// </summary>
    public enum TrialExtendedEnum
    {
        None = 0,
        CurrentlyExtendedTrial = 1,
        PreviouslyExtendedTrial = 2,
        HasExtendedTrial = 3,
    }
}
