/*
 * Runs every user data migrator from the provider one after another, in the provider's order,
 * calling Migrate on each. An exception from one migrator propagates, and the remaining migrators
 * are not run.
 */
using System;

namespace WPFCamtasia.UserDataMigration
{
    public class UserDataMigrationRunner
    {
        private readonly IUserDataMigratorProvider _userDataMigratorProvider;

        public UserDataMigrationRunner(IUserDataMigratorProvider userDataMigratorProvider)
        {
            _userDataMigratorProvider = userDataMigratorProvider ?? throw new ArgumentNullException(nameof(userDataMigratorProvider));
        }

        public void Migrate()
        {
            foreach (var migrator in _userDataMigratorProvider.UserDataMigrators)
            {
                migrator.Migrate();
            }
        }
    }
}
