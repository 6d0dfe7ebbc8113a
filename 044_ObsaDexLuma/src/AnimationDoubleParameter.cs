/*
 * Wraps a native animation parameter behind a handle. The native object is deleted only if this
 * wrapper owns it, and only once, by Dispose or by the finalizer. SetValueAtTime forwards to
 * native code and rethrows any exception the native call left pending.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A double parameter of a media that can change over time, such as position, scale or opacity.
/// </summary>
public class AnimationDoubleParameter : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// cMemoryOwn decides whether disposing deletes the native object or only drops the handle.
  /// </summary>
  internal AnimationDoubleParameter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(AnimationDoubleParameter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~AnimationDoubleParameter() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // Zeroing the handle under the lock makes Dispose repeatable: a second call, or the
      // finalizer after an explicit Dispose, finds a zero handle and does nothing.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_AnimationDoubleParameter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public void SetValueAtTime(long time, double value) {
    LumaSWIGWrapperPINVOKE.AnimationDoubleParameter_SetValueAtTime(swigCPtr, time, value);
    // A native error is recorded rather than thrown across the boundary, so it is checked and
    // rethrown right after the call.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
