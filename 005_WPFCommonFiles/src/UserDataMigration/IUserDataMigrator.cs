namespace SharedManagedTypes.UserDataMigration {
	/// <summary>
	/// Moves user data into the destination directory.
	/// </summary>
	public interface IUserDataMigrator {
		void Migrate(string destination);
	}
}
