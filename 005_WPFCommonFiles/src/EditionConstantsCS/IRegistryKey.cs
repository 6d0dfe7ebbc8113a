namespace EditionConstantsCS
{
	/// <summary>
	/// Make open sub key with name.
	/// </summary>
	public interface IRegistryKey
	{
		/// <summary>
		/// Open Sub Key with <paramref name="name"/>.
		/// </summary>
		IRegistryKey OpenSubKey(string name, bool writable);

		/// <summary>
		/// Get value with <paramref name="name"/>.  Return <paramref name="defaultValue"/> if doesn't exist.
		/// </summary>
		object GetValue(string name, object defaultValue);

		/// <summary>
		/// Close Registry Key.
		/// </summary>
		void Close();
	}
}
