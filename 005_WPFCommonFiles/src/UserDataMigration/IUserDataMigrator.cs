namespace SharedManagedTypes.UserDataMigration {
	/// <summary>
	/// Moves one kind of user data from an earlier version's folders into the current ones.
	/// </summary>
	public interface IUserDataMigrator {
		void Migrate();
	}
}
