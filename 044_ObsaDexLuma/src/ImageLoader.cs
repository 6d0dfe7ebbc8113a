/*
 * Wraps a native image loader behind a HandleRef and forwards the Load and GetBitmap calls through
 * LumaSWIGWrapperPINVOKE. After each native call it rethrows any exception the native side left
 * pending. The swigCMemOwn flag records ownership: only an owning wrapper deletes the native
 * object, and it does so once, from Dispose or the finalizer. The handle is then zeroed, so any
 * later disposal does nothing.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class ImageLoader : IDisposable {
  /// <summary>
  /// A HandleRef keeps this wrapper reachable while a native call is running, so the finalizer
  /// cannot delete the object partway through the call.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ImageLoader(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ImageLoader obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// This hands the pointer to a new owner. Clearing the flag before Dispose leaves the native
  /// object alive while this wrapper becomes empty. A null obj gives a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(ImageLoader obj) {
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

  ~ImageLoader() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The flag is cleared before the delete and the handle is zeroed inside the lock, so
    // delete_ImageLoader runs at most once even if disposal is repeated or happens concurrently.
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_ImageLoader(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Passing true makes this wrapper the owner, so disposing it deletes the native loader.
  /// </summary>
  public ImageLoader(SWIGTYPE_p_std__shared_ptrT_CodecLib__IImageLoader_t imageLoader) : this(LumaSWIGWrapperPINVOKE.new_ImageLoader(SWIGTYPE_p_std__shared_ptrT_CodecLib__IImageLoader_t.getCPtr(imageLoader)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Load(double srcParameterTimeInSeconds, int width, int height) {
    // Each Load overload calls its own native entry point rather than forwarding to another
    // overload.
    LumaSWIGWrapperPINVOKE.ImageLoader_Load__SWIG_0(swigCPtr, srcParameterTimeInSeconds, width, height);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Load(double srcParameterTimeInSeconds, int width) {
    LumaSWIGWrapperPINVOKE.ImageLoader_Load__SWIG_1(swigCPtr, srcParameterTimeInSeconds, width);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Load(double srcParameterTimeInSeconds) {
    LumaSWIGWrapperPINVOKE.ImageLoader_Load__SWIG_2(swigCPtr, srcParameterTimeInSeconds);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Load() {
    LumaSWIGWrapperPINVOKE.ImageLoader_Load__SWIG_3(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public Bitmap GetBitmap() {
    // The returned Bitmap is marked as owning its native pointer, so the caller is responsible for
    // disposing it.
    Bitmap ret = new Bitmap(LumaSWIGWrapperPINVOKE.ImageLoader_GetBitmap(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
