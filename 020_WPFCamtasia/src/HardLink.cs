using System;
using System.Runtime.InteropServices;

namespace WPFCamtasia
{
  /// <summary>
  /// Makes a second directory entry for an existing file through the file system, so the media is
  /// not copied; the library's callers and the project's callers both take it.
  /// </summary>
  public class HardLink : IHardLink, Library.IHardLink
  {
    [DllImport("kernel32.dll", EntryPoint = "CreateHardLinkW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool CreateHardLinkNative(string lpFileName, string lpExistingFileName, IntPtr lpSecurityAttributes);

    /// <inheritdoc />
    public bool CreateHardLink(string linkPath, string targetPath)
    {
      return CreateHardLinkNative(linkPath, targetPath, IntPtr.Zero);
    }
  }
}
