/*
 * Wraps a pointer to a native object and records whether this wrapper owns that object's memory.
 * Dispose, called directly or from the finalizer, deletes the native object only when it is owned,
 * then zeroes the handle. swigRelease hands ownership to the caller by clearing the flag before
 * disposing. Each native call checks for a pending native exception and rethrows it here.
 */
namespace ObsaDex.Luma {
using System;
using System.Runtime.InteropServices;

public class SimpleObject : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable until a native call that receives it has returned.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SimpleObject(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SimpleObject obj) {
    // A null wrapper becomes a zero handle, so native code gets a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SimpleObject obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      HandleRef ptr = obj.swigCPtr;
      // Clearing the flag first means Dispose only zeroes the handle and does not delete, so the
      // returned pointer stays live.
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  ~SimpleObject() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // Once the handle is zeroed, later Dispose calls do nothing, so the native object is deleted
    // at most once.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimpleObject(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public virtual bool IsValid() {
    bool ret = LumaSWIGWrapperPINVOKE.SimpleObject_IsValid(swigCPtr);
    // A native error is stored rather than thrown across the boundary, and it is rethrown here.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string InvalidStateInfo() {
    string ret = LumaSWIGWrapperPINVOKE.SimpleObject_InvalidStateInfo();
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
