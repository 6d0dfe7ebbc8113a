namespace SharedManagedTypes.UserDataMigration
{
    /// <summary>
    /// Records which named user data migrations have already run.
    /// </summary>
    public interface IUserDataMigrationHistoryInspector
    {
        bool HasMigrated(string migrationName);
        void MarkMigrated(string migrationName);
    }
}
