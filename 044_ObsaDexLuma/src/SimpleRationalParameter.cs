/*
 * Wraps a native rational parameter built from three shared pointers, and lets callers read and
 * set its value at a given time. The wrapper keeps its own pointer for calls specific to this type
 * and gives the base class an upcast pointer. Both wrappers share the swigCMemOwn flag. The
 * override deletes through the derived pointer and clears the flag, so base.Dispose only zeroes
 * its own handle. Every native call checks for a pending native exception and rethrows it.
 */
namespace ObsaDex.Luma {
using System;
using System.Runtime.InteropServices;

public class SimpleRationalParameter : SimpleObject {
  /// <summary>
  /// This field is separate from the base's private field and holds the pointer before the upcast.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The native upcast converts the pointer to the base-type view before SimpleObject stores it, so
  /// base calls such as InvalidStateInfo use the right address.
  /// </summary>
  internal SimpleRationalParameter(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.SimpleRationalParameter_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SimpleRationalParameter obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SimpleRationalParameter obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      obj.swigCMemOwn = false;
      // With the flag already false, neither the derived nor the base Dispose deletes the object,
      // and the caller keeps the derived pointer.
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimpleRationalParameter(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // base.Dispose is called inside the same lock, after the flag has been cleared, so the
      // native object is not deleted a second time.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Passing true makes this wrapper the owner of the new native object. A null argument is passed
  /// as a zero handle by each getCPtr.
  /// </summary>
  public SimpleRationalParameter(SWIGTYPE_p_std__shared_ptrT_ParameterT_SafeRational_t_const_t parameter, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Parametric_const_t parametric, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_SimpleRationalParameter(SWIGTYPE_p_std__shared_ptrT_ParameterT_SafeRational_t_const_t.getCPtr(parameter), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Parametric_const_t.getCPtr(parametric), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override bool IsValid() {
    bool ret = LumaSWIGWrapperPINVOKE.SimpleRationalParameter_IsValid(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public long ValueAtTime(long time) {
    long ret = LumaSWIGWrapperPINVOKE.SimpleRationalParameter_ValueAtTime(swigCPtr, time);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetValueAtTime(long time, long ticks) {
    // The time and ticks values are forwarded unchanged, and a native failure surfaces as the
    // rethrown exception.
    LumaSWIGWrapperPINVOKE.SimpleRationalParameter_SetValueAtTime(swigCPtr, time, ticks);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This method is static and needs no instance pointer, so it can be called before any parameter
  /// exists.
  /// </summary>
  public static string ParameterTypeAsString() {
    string ret = LumaSWIGWrapperPINVOKE.SimpleRationalParameter_ParameterTypeAsString();
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
