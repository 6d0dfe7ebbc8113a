/*
 * Wraps a native payload record with three fields: a destination-project enum and two strings.
 * Instances come from the public constructor or from ParseJSONString, and in both cases the
 * wrapper owns the native object, so Dispose or the finalizer deletes it. Each property setter and
 * getter forwards to a native field accessor and then rethrows any exception the native side left
 * pending.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class CAIAudiateToCamtasiaAdaptivePayload : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal CAIAudiateToCamtasiaAdaptivePayload(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CAIAudiateToCamtasiaAdaptivePayload obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(CAIAudiateToCamtasiaAdaptivePayload obj) {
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

  ~CAIAudiateToCamtasiaAdaptivePayload() {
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
          LumaSWIGWrapperPINVOKE.delete_CAIAudiateToCamtasiaAdaptivePayload(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The native parser returns a pointer that the new wrapper owns. The pending-exception check
  /// runs only after that wrapper is built, so if parsing fails, the exception is thrown and the
  /// built wrapper is left to its finalizer.
  /// </summary>
  public static CAIAudiateToCamtasiaAdaptivePayload ParseJSONString(string audiateToCamtasiaJSONString) {
    CAIAudiateToCamtasiaAdaptivePayload ret = new CAIAudiateToCamtasiaAdaptivePayload(LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_ParseJSONString(audiateToCamtasiaJSONString), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public CAIAdaptiveDestinationProject destinationProject {
    set {
      // Any int passes through this cast, including values that match no named member of the enum.
      LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_destinationProject_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      int ret = LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_destinationProject_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      // The value is cast back without validation, so the getter returns whatever integer the
      // native field holds.
      return (CAIAdaptiveDestinationProject)ret;
    } 
  }

  public string originalCamtasiaProjectPath {
    set {
      // The string goes to the native field through the interop layer; this wrapper does no null
      // or format checks of its own.
      LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string linkingSessionID {
    set {
      // The native field accessor gets the value exactly as given, with no checks in this wrapper.
      LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = LumaSWIGWrapperPINVOKE.CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Allocates an empty native payload and takes ownership of it; its fields then hold whatever
  /// values the native constructor gives them.
  /// </summary>
  public CAIAudiateToCamtasiaAdaptivePayload() : this(LumaSWIGWrapperPINVOKE.new_CAIAudiateToCamtasiaAdaptivePayload(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
