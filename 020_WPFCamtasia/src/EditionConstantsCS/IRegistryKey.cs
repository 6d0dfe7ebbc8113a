namespace EditionConstantsCS
{
  /// <summary>
  /// Wrapper for Microsoft.Win32.RegistryKey, needed to avoid pinvoke in unshared part of WPFCamtasia
  /// </summary>
  public interface IRegistryKey
  {
    /// <summary>
    /// Members mirror RegistryKey signatures so implementations can forward each call directly.
    /// </summary>
    IRegistryKey OpenSubKey(string name, bool writable);
    object GetValue(string name, object defaultValue);
    void Close();
  }
}
