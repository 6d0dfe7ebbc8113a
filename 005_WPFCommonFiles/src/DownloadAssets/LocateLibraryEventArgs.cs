/*
 * Event data holding a library name that is fixed at construction and read-only afterwards.
 */
using System;

namespace WPFCommonFiles.DownloadAssets;

public class LocateLibraryEventArgs : EventArgs
{
  public LocateLibraryEventArgs(string libraryName)
  {
    LibraryName = libraryName;
  }

  public string LibraryName { get; }
}
