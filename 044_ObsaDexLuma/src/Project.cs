/*
 * Wraps a native project object on top of ProjectInternal. A project can be created empty, with an
 * edit frame rate, or from an existing shared project pointer, and asked whether it is valid.
 * Ownership works as in MP4ExporterSettings: the base gets the upcast pointer and the ownership
 * flag, this class keeps its own handle, and Dispose deletes the native project only while the
 * flag is set.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class Project : ProjectInternal {
  private HandleRef swigCPtr;

  internal Project(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.Project_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Project obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(Project obj) {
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

  /// <summary>
  /// The lock, ownership flag and zeroed handle work as in the other wrappers; base.Dispose runs
  /// after the flag is cleared.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock (this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_Project(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  public Project() : this(LumaSWIGWrapperPINVOKE.new_Project__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public Project(int editFrameRate) : this(LumaSWIGWrapperPINVOKE.new_Project__SWIG_1(editFrameRate), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only the handle of the shared-pointer wrapper is passed. The new Project owns the native
  /// object built from it, and the passed wrapper keeps its own state.
  /// </summary>
  public Project(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Project_t project) : this(LumaSWIGWrapperPINVOKE.new_Project__SWIG_2(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Project_t.getCPtr(project)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the ProjectInternal check so that it runs against the Project entry point with this
  /// class's own handle.
  /// </summary>
  public override bool IsValid() {
    bool ret = LumaSWIGWrapperPINVOKE.Project_IsValid(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
