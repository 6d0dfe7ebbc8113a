/*
 * Provides the sequence of user data migrators.
 */
using SharedManagedTypes.UserDataMigration;
using System.Collections.Generic;

namespace WPFCamtasia.UserDataMigration
{
	public interface IUserDataMigratorProvider
	{
		IEnumerable<IUserDataMigrator> UserDataMigrators { get; }
	}
}
