/*
 * Wraps a native bitmap behind a handle and reads its buffer pointer, size and stride from native
 * code, rethrowing any exception a native call leaves pending. Like the other wrappers, it deletes
 * the native object only when it owns it, and only once.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A rendered frame held in native memory: premultiplied BGRA rows of Stride bytes.
/// </summary>
public class Bitmap : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Bitmap(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null bitmap maps to a zero handle, so native calls can take an absent bitmap.
  /// </summary>
  internal static HandleRef getCPtr(Bitmap obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Bitmap() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The lock and the zeroed handle make a second Dispose, or the finalizer after Dispose, a no-op.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_Bitmap(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Returns a raw pointer; a caller indexes it by rows, with row y starting at y times Stride
  /// bytes.
  /// </summary>
  public IntPtr Buffer() {
    IntPtr ret = LumaSWIGWrapperPINVOKE.Bitmap_Buffer(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint Width {
    get {
      uint ret = LumaSWIGWrapperPINVOKE.Bitmap_Width_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public uint Height {
    get {
      uint ret = LumaSWIGWrapperPINVOKE.Bitmap_Height_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  /// <summary>
  /// Bytes per row. With a Width of 100 and a Stride of 400, row 2 starts 800 bytes into Buffer.
  /// </summary>
  public int Stride {
    get {
      int ret = LumaSWIGWrapperPINVOKE.Bitmap_Stride_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}

}
