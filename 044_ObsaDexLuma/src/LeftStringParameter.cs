/*
 * Wraps a native string parameter object behind a handle and forwards reads and writes at a given
 * time to it through P/Invoke calls. After each native call it rethrows any exception the native
 * side left pending. Objects made by the public constructors own the native object. Dispose or the
 * finalizer deletes it at most once, and only when owned, then zeroes the handle so later disposal
 * does nothing.
 */
namespace ObsaDex.Luma {
    using System;
    using System.Runtime.InteropServices;
    
public class LeftStringParameter : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// When false, disposal only drops the handle and leaves the native object alive for whoever owns
  /// it.
  /// </summary>
  protected bool swigCMemOwn;

  internal LeftStringParameter(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(LeftStringParameter obj) {
    // A null wrapper becomes a zero handle, so native calls receive a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LeftStringParameter() {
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
          // Cleared before the delete call so repeated disposal cannot delete the same native
          // object twice.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_LeftStringParameter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public LeftStringParameter() : this(LumaSWIGWrapperPINVOKE.new_LeftStringParameter__SWIG_0(), true) {
    // Construction fails with the native side's exception rather than leaving a half-made wrapper.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Null arguments reach the native constructor as zero handles through each type's getCPtr.
  /// </summary>
  public LeftStringParameter(SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t leftParam, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t parametric, SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_LeftStringParameter__SWIG_1(SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t.getCPtr(leftParam), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__Parametric_const_t.getCPtr(parametric), SWIGTYPE_p_boost__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public string ValueAtTime(long time) {
    string ret = LumaSWIGWrapperPINVOKE.LeftStringParameter_ValueAtTime(swigCPtr, time);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetValueAtTime(long time, string value) {
    LumaSWIGWrapperPINVOKE.LeftStringParameter_SetValueAtTime(swigCPtr, time, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}
}
