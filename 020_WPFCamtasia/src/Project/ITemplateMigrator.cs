namespace WPFCamtasia.Project
{
    /// <summary>
    /// Marks the migrator of the user's templates from version 25's folders.
    /// </summary>
    public interface ITemplateMigrator
    {
    }
}
