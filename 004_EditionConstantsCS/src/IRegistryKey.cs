namespace EditionConstantsCS;

/// <summary>
/// Lets registry access be replaced in tests.
/// </summary>
public interface IRegistryKey
{
	/// <param name="name">Name of the key to open. This can be an absolute or relative path.</param>
	/// <param name="writable">
	/// Remarks:
	/// You must open a key with writable set to true to call RegistryKey.CreateSubKey(System.String) or RegistryKey.SetValue(System.String,System.Object)
	/// on the returned key.
	/// </param>
	IRegistryKey? OpenSubKey(string name, bool writable);
	
	object? GetValue(string name, object? defaultValue);
	void SetValue(string name, object value);
	void Close();
}
