/*
 * Wraps a native preview object behind a HandleRef and forwards playback control (play, ranged and
 * looped play, pause, seek and time queries) and audio-callback registration to
 * LumaSWIGWrapperPINVOKE. Each call passes the stored handle, then checks the wrapper's
 * pending-exception flag and rethrows anything raised during the native call. swigCMemOwn records
 * whether this instance owns the native object: both public constructors set it true, and Dispose
 * or the finalizer deletes the object at most once, then zeroes the handle.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class SimplePreview : IDisposable {
  /// <summary>
  /// Adopts an existing native pointer; cMemoryOwn decides whether disposal will delete it.
  /// </summary>
  internal SimplePreview(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so a null argument reaches the native side as a null
  /// pointer instead of throwing a NullReferenceException here.
  /// </summary>
  internal static HandleRef getCPtr(SimplePreview obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer passes false, but Dispose(bool) ignores the flag, so both paths release the
  /// native object the same way.
  /// </summary>
  ~SimplePreview() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    // After explicit disposal the finalizer is suppressed. Even if it ran, the zeroed handle would
    // make it do nothing.
    System.GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock stops two concurrent Dispose calls from both seeing a nonzero handle and deleting
    // twice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete call, so this instance never issues a second
          // delete.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_SimplePreview(swigCPtr);
        }
        // The handle is zeroed even when not owned, so any later method call passes a zero handle.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The native result is adopted with ownership true before the pending-exception check, so a
  /// throw here still leaves a finalizable wrapper holding that pointer.
  /// </summary>
  public SimplePreview(ProjectInternal project, SWIGTYPE_p_SimpleVSTLibrary vstLibrary) : this(LumaSWIGWrapperPINVOKE.new_SimplePreview__SWIG_0(ProjectInternal.getCPtr(project), SWIGTYPE_p_SimpleVSTLibrary.getCPtr(vstLibrary)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SimplePreview(ProjectInternal project) : this(LumaSWIGWrapperPINVOKE.new_SimplePreview__SWIG_1(ProjectInternal.getCPtr(project)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Play() {
    LumaSWIGWrapperPINVOKE.SimplePreview_Play(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// startTime and duration pass through unchanged; their units are set by the native side.
  /// </summary>
  public void PlayRange(long startTime, long duration) {
    LumaSWIGWrapperPINVOKE.SimplePreview_PlayRange(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void PlayRangeLooped(long startTime, long duration) {
    LumaSWIGWrapperPINVOKE.SimplePreview_PlayRangeLooped(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Pause() {
    LumaSWIGWrapperPINVOKE.SimplePreview_Pause(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool IsPlaying() {
    bool ret = LumaSWIGWrapperPINVOKE.SimplePreview_IsPlaying(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SeekTo(long globalTime) {
    LumaSWIGWrapperPINVOKE.SimplePreview_SeekTo(swigCPtr, globalTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This overload passes a precision selector; the overload below passes none.
  /// </summary>
  public long CurrentTime(SWIGTYPE_p_IPreview__CurrentTimePrecision precision) {
    long ret = LumaSWIGWrapperPINVOKE.SimplePreview_CurrentTime__SWIG_0(swigCPtr, SWIGTYPE_p_IPreview__CurrentTimePrecision.getCPtr(precision));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public long CurrentTime() {
    long ret = LumaSWIGWrapperPINVOKE.SimplePreview_CurrentTime__SWIG_1(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleVSTLibrary SimpleVSTLibrary() {
    // The returned pointer is wrapped with the ownership flag set to true.
    SWIGTYPE_p_SimpleVSTLibrary ret = new SWIGTYPE_p_SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.SimplePreview_SimpleVSTLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void AddAudioRenderingCallback(SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t arg0) {
    LumaSWIGWrapperPINVOKE.SimplePreview_AddAudioRenderingCallback(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t.getCPtr(arg0));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removal receives the same pointer-wrapper type that was passed to AddAudioRenderingCallback.
  /// </summary>
  public void RemoveAudioRenderingCallback(SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t arg0) {
    LumaSWIGWrapperPINVOKE.SimplePreview_RemoveAudioRenderingCallback(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t.getCPtr(arg0));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_boost__shared_ptrT_CSRenderLib__IPlaybackDriver_t GetPlaybackDriver() {
    SWIGTYPE_p_boost__shared_ptrT_CSRenderLib__IPlaybackDriver_t ret = new SWIGTYPE_p_boost__shared_ptrT_CSRenderLib__IPlaybackDriver_t(LumaSWIGWrapperPINVOKE.SimplePreview_GetPlaybackDriver(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// True only while this instance is responsible for deleting the native object.
  /// </summary>
  protected bool swigCMemOwn;
  private HandleRef swigCPtr;
}

}
