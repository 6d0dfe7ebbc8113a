/*
 * Holds a native track list through a HandleRef; getCPtr hands that handle to native calls and
 * sends null as a zero handle.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native list of tracks, as the renderer returns it.
/// </summary>
public class TrackVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal TrackVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(TrackVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~TrackVector() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock and the zero-handle reset make Dispose idempotent: after the first call the handle
    // is zero and every later call does nothing.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_TrackVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

}

}
