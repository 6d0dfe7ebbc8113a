/*
 * Renders still frames from a project. It is built over a ProjectInternal, such as a Project, with
 * or without RenderOptions, and FrameAtTime returns a Bitmap for a time given in seconds. It owns
 * its native object like the other wrappers and frees it at most once, from Dispose or the
 * finalizer.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class ProjectFrameGrabber : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ProjectFrameGrabber(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ProjectFrameGrabber obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(ProjectFrameGrabber obj) {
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

  ~ProjectFrameGrabber() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The disposing argument is not read; the lock and the zero check make a second call do nothing.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_ProjectFrameGrabber(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The project and the render options are passed by handle only, so neither wrapper gives up its
  /// ownership to the grabber.
  /// </summary>
  public ProjectFrameGrabber(ProjectInternal project, RenderOptions renderOptions) : this(LumaSWIGWrapperPINVOKE.new_ProjectFrameGrabber__SWIG_0(ProjectInternal.getCPtr(project), RenderOptions.getCPtr(renderOptions)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public ProjectFrameGrabber(ProjectInternal project) : this(LumaSWIGWrapperPINVOKE.new_ProjectFrameGrabber__SWIG_1(ProjectInternal.getCPtr(project)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each frame comes back in a new Bitmap created with ownership true; timeInSeconds is passed on
  /// unchecked.
  /// </summary>
  public Bitmap FrameAtTime(double timeInSeconds) {
    Bitmap ret = new Bitmap(LumaSWIGWrapperPINVOKE.ProjectFrameGrabber_FrameAtTime(swigCPtr, timeInSeconds), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call returns a new RenderOptions wrapper created with ownership true, separate from any
  /// object passed to the constructor.
  /// </summary>
  public RenderOptions GetRenderOptions() {
    RenderOptions ret = new RenderOptions(LumaSWIGWrapperPINVOKE.ProjectFrameGrabber_GetRenderOptions(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
