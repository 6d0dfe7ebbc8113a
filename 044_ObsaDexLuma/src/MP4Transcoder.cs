/*
 * Drives a native MP4 transcode from an input file path to an output file path with an
 * MP4ExporterSettings object. It exposes the export and prime ranges, a progress callback, start,
 * cancel and wait, plus progress and error queries. The wrapper owns its native object through
 * swigCMemOwn and frees it at most once, from Dispose or the finalizer, then zeroes the handle. It
 * also implements IExporter by handing out a native interface pointer.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class MP4Transcoder : IExporter, IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal MP4Transcoder(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MP4Transcoder obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(MP4Transcoder obj) {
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
  /// Runs only if Dispose was never called, because Dispose() suppresses finalization; both paths
  /// end in the same Dispose(bool).
  /// </summary>
  ~MP4Transcoder() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// The disposing argument is not read, so explicit and finalizer disposal both delete an owned
  /// native object. The lock and the zero check turn any second call into a no-op.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MP4Transcoder(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Hidden from editor completion. It asks native code for the IExporter view of this object using
  /// the raw handle, and wraps the result in a HandleRef tied to this wrapper, with no ownership
  /// flag of its own.
  /// </summary>
  [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
  HandleRef IExporter.GetInterfaceCPtr() {
    return new HandleRef(this, LumaSWIGWrapperPINVOKE.MP4Transcoder_IExporter_GetInterfaceCPtr(swigCPtr.Handle));
}

  /// <summary>
  /// The settings are passed with getCPtr and not swigRelease, so the settings wrapper keeps its
  /// own ownership flag; a null settings object reaches native code as a zero handle.
  /// </summary>
  public MP4Transcoder(string inputFilePath, string outputFilePath, MP4ExporterSettings exporterSettings) : this(LumaSWIGWrapperPINVOKE.new_MP4Transcoder(inputFilePath, outputFilePath, MP4ExporterSettings.getCPtr(exporterSettings)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// start and duration are long values passed on as given; no unit or range is checked here.
  /// </summary>
  public virtual void SetRangeToExport(long start, long duration) {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_SetRangeToExport(swigCPtr, start, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void SetProgressHandler(SWIGTYPE_p_f_int__void progressHandlerFunc) {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_SetProgressHandler(swigCPtr, SWIGTYPE_p_f_int__void.getCPtr(progressHandlerFunc));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int CurrentProgressPercentage() {
    int ret = LumaSWIGWrapperPINVOKE.MP4Transcoder_CurrentProgressPercentage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void Start() {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_Start(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void Cancel() {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_Cancel(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void WaitUntilFinished() {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_WaitUntilFinished(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual string CurrentErrorMessage() {
    string ret = LumaSWIGWrapperPINVOKE.MP4Transcoder_CurrentErrorMessage(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call wraps the returned pointer in a new SimpleVSTLibrary created with ownership true, so
  /// each returned wrapper is marked as owning its own native object.
  /// </summary>
  public virtual SimpleVSTLibrary VstLibrary() {
    SimpleVSTLibrary ret = new SimpleVSTLibrary(LumaSWIGWrapperPINVOKE.MP4Transcoder_VstLibrary(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes the same start and duration pair as SetRangeToExport, also unchecked.
  /// </summary>
  public virtual void SetRangeToPrime(long start, long duration) {
    LumaSWIGWrapperPINVOKE.MP4Transcoder_SetRangeToPrime(swigCPtr, start, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
