/*
 * Event data carrying a single Guid, passed in by read-only reference and settable afterwards.
 */
using System;

namespace WPFCommonFiles.DownloadAssets;

public class GuidEventArgs: EventArgs
{
  public GuidEventArgs(in Guid guid)
  {
    Guid = guid;
  }

  public Guid Guid { get; set; }
}
