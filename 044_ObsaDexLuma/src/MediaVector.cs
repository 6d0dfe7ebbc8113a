/*
 * Managed handle to a native media list: the wrapper keeps the pointer in a HandleRef and deletes
 * the native list once, from Dispose or the finalizer, and only when it owns it.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native list of media, as the renderer returns it.
/// </summary>
public class MediaVector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal MediaVector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MediaVector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MediaVector() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete, so a second Dispose or a later finalizer run cannot delete
          // the same list twice.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MediaVector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

}

}
