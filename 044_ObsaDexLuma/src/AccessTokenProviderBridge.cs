/*
 * Wraps a native bridge object with the same ownership and disposal pattern as the other wrappers.
 * Its one static call turns a managed token-provider interface into the native function wrapper
 * that AIExporterSettings.SetC2PAAccessTokenProvider accepts.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class AccessTokenProviderBridge : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal AccessTokenProviderBridge(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(AccessTokenProviderBridge obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(AccessTokenProviderBridge obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  ~AccessTokenProviderBridge() {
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
          LumaSWIGWrapperPINVOKE.delete_AccessTokenProviderBridge(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The method is static, so it uses no bridge instance or bridge handle. The provider is passed
  /// as its native pointer, and the pointer that comes back is wrapped with true as the second
  /// argument.
  /// </summary>
  public static SWIGTYPE_p_std__functionT_std__string_fF_t GetProviderFunc(IC2PAAccessTokenProvider provider) {
    SWIGTYPE_p_std__functionT_std__string_fF_t ret = new SWIGTYPE_p_std__functionT_std__string_fF_t(LumaSWIGWrapperPINVOKE.AccessTokenProviderBridge_GetProviderFunc(IC2PAAccessTokenProvider.getCPtr(provider)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Allocates the native bridge and takes ownership of it, so Dispose or the finalizer deletes it.
  /// </summary>
  public AccessTokenProviderBridge() : this(LumaSWIGWrapperPINVOKE.new_AccessTokenProviderBridge(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
