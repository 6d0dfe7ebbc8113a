namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native exporter seen through its interface: the pointer that native code takes for any
/// exporter, whatever class implements it.
/// </summary>
public interface IExporter : IDisposable {
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef GetInterfaceCPtr();
  void SetRangeToExport(long start, long duration);
}

}
