/*
 * Follows the same ownership pattern as ClientResourcePaths. The public constructor creates and
 * owns a native provider, and Dispose or the finalizer deletes it once under a lock and zeroes the
 * handle. The single setter forwards a string and rethrows any native error parked during the
 * call.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Localized texts that the renderer draws into frames.
/// </summary>
public class LocalizedResourceProvider : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal LocalizedResourceProvider(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LocalizedResourceProvider obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LocalizedResourceProvider() {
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
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_LocalizedResourceProvider(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Passing true makes this proxy the owner, so delete_LocalizedResourceProvider runs on disposal.
  /// If creation reports an error, the error is thrown before the constructor returns.
  /// </summary>
  public LocalizedResourceProvider() : this(LumaSWIGWrapperPINVOKE.new_LocalizedResourceProvider(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetLocalizedPlaceholderMediaSubText(string value) {
    LumaSWIGWrapperPINVOKE.LocalizedResourceProvider_SetLocalizedPlaceholderMediaSubText(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
