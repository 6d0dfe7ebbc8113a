/*
 * Runs the named migration to a destination and returns a bool.
 */
namespace WPFCommonFiles.UserDataMigration;

public interface IGenericMigrator
{
    bool Migrate(string destination, string migrationName);
}
