/*
 * Wraps a native exporter-settings object behind a HandleRef and forwards each getter and setter
 * to a native entry point in LumaSWIGWrapperPINVOKE. After each native call it checks for an
 * exception the native side left pending and rethrows it. The swigCMemOwn flag decides whether
 * Dispose or the finalizer deletes the native object, and swigRelease hands that duty to a caller.
 * Once disposed, the handle is zero and later calls pass a zero pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class AIExporterSettings : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the length of each native call, so the finalizer
  /// cannot delete the native object while a call is still using it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; it is protected so derived wrappers can
  /// read and clear the same flag.
  /// </summary>
  protected bool swigCMemOwn;

  internal AIExporterSettings(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(AIExporterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Transfers ownership out: the flag is cleared before Dispose, so Dispose only zeroes the handle
  /// and does not delete, and the saved pointer is returned to the new owner.
  /// </summary>
  internal static HandleRef swigRelease(AIExporterSettings obj) {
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

  ~AIExporterSettings() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock stops an explicit Dispose and the finalizer from both reaching the delete, and
    // clearing the flag first means a repeat call skips it.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_AIExporterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public virtual AIContentLabelingPolicy GetAIContentLabelingPolicy() {
    int ret = LumaSWIGWrapperPINVOKE.AIExporterSettings_GetAIContentLabelingPolicy(swigCPtr);
    // The int is cast to the enum with no range check, so a native value that matches no named
    // member comes back as an unnamed enum value.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return (AIContentLabelingPolicy)ret;
  }

  public virtual void SetAIContentLabelingPolicy(AIContentLabelingPolicy value) {
    LumaSWIGWrapperPINVOKE.AIExporterSettings_SetAIContentLabelingPolicy(swigCPtr, (int)value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string GetContentCredentialsServiceBaseUrl() {
    string ret = LumaSWIGWrapperPINVOKE.AIExporterSettings_GetContentCredentialsServiceBaseUrl(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void SetContentCredentialsServiceBaseUrl(string value) {
    LumaSWIGWrapperPINVOKE.AIExporterSettings_SetContentCredentialsServiceBaseUrl(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual SWIGTYPE_p_std__functionT_std__string_fF_t GetC2PAAccessTokenProvider() {
    SWIGTYPE_p_std__functionT_std__string_fF_t ret = new SWIGTYPE_p_std__functionT_std__string_fF_t(LumaSWIGWrapperPINVOKE.AIExporterSettings_GetC2PAAccessTokenProvider(swigCPtr), false);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void SetC2PAAccessTokenProvider(SWIGTYPE_p_std__functionT_std__string_fF_t value) {
    LumaSWIGWrapperPINVOKE.AIExporterSettings_SetC2PAAccessTokenProvider(swigCPtr, SWIGTYPE_p_std__functionT_std__string_fF_t.getCPtr(value));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public AIExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_AIExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
