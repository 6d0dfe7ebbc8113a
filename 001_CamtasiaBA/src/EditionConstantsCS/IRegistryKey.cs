/*
 * Abstracts opening a subkey, reading a value with a default, and closing a registry key.
 */
namespace EditionConstantsCS
{
  public interface IRegistryKey
  {
    IRegistryKey OpenSubKey(string name, bool writable);
    object GetValue(string name, object defaultValue);
    void Close();
  }
}
