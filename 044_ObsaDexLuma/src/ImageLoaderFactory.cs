/*
 * Wraps a native factory that produces ImageLoader objects. It follows the same ownership rules as
 * ImageLoader: the wrapper built by the public constructor owns the native object, and Dispose or
 * the finalizer deletes it once. Every native call is followed by a check for a pending exception,
 * which is then thrown in managed code.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

public class ImageLoaderFactory : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ImageLoaderFactory(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ImageLoaderFactory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(ImageLoaderFactory obj) {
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

  ~ImageLoaderFactory() {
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
          LumaSWIGWrapperPINVOKE.delete_ImageLoaderFactory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// The factory is created natively and owned by this wrapper from the start.
  /// </summary>
  public ImageLoaderFactory() : this(LumaSWIGWrapperPINVOKE.new_ImageLoaderFactory(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public ImageLoader CreateImageLoader(string filePath, int trackNumber, int maxDimensionLimit) {
    // The file path, track number and dimension limit are passed straight to the native call. The
    // new ImageLoader owns its native object, independent of the factory's lifetime as seen from
    // this wrapper, so it must be disposed separately.
    ImageLoader ret = new ImageLoader(LumaSWIGWrapperPINVOKE.ImageLoaderFactory_CreateImageLoader(swigCPtr, filePath, trackNumber, maxDimensionLimit), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
