/*
 * Owns a native plug-in library built from a folder path; the wrapper deletes it once, when
 * disposed or finalized.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The audio plug-in library that exporters and previews use to process audio.
/// </summary>
public class SimpleVSTLibrary : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SimpleVSTLibrary(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SimpleVSTLibrary obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SimpleVSTLibrary() {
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
          LumaSWIGWrapperPINVOKE.delete_SimpleVSTLibrary(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The folder string goes straight to native creation. If that records an error, the exception is
  /// thrown after the wrapper already owns the returned pointer, so the finalizer still deletes any
  /// non-zero pointer it got.
  /// </summary>
  public SimpleVSTLibrary(string vstFolder) : this(LumaSWIGWrapperPINVOKE.new_SimpleVSTLibrary(vstFolder), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
