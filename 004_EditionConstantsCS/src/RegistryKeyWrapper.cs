/*
 * Adapts a possibly null RegistryKey to IRegistryKey, so a missing key behaves as empty: opening a
 * subkey gives null, reads give the default and closing does nothing.
 */
using Microsoft.Win32;

namespace EditionConstantsCS;

public class RegistryKeyWrapper : IRegistryKey
{
	private readonly RegistryKey? _registryKey;

	public RegistryKeyWrapper(RegistryKey? registryKey)
	{
		_registryKey = registryKey;
	}

	public IRegistryKey? OpenSubKey(string name, bool writable)
	{
		RegistryKey? key = _registryKey?.OpenSubKey(name, writable);
		if (key == null) return null;

		return new RegistryKeyWrapper(key);
	}

	public object? GetValue(string name, object? defaultValue)
	{
		if (_registryKey == null) return defaultValue;

		return _registryKey.GetValue(name, defaultValue);
	}
	
	public void SetValue(string name, object value)
	{
		// Requires a wrapped key; with none, this throws NullReferenceException.
		_registryKey!.SetValue(name, value);
	}

	public void Close()
	{
		_registryKey?.Close();
	}
}
