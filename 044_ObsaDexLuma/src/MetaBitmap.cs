/*
 * Wraps a native bitmap object for managed code. Every member passes the stored pointer to a
 * LumaSWIGWrapperPINVOKE function, then rethrows any exception the native side left pending before
 * returning. The public constructors create a native object and own it, while the internal
 * constructor wraps an existing pointer with or without ownership. Dispose or the finalizer
 * deletes the native object only when it is owned, and then clears the handle.
 */
namespace ObsaDex.Luma {
using System;
using System.Runtime.InteropServices;

public class MetaBitmap : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object. It is cleared before deletion, so a
  /// repeated Dispose cannot delete twice.
  /// </summary>
  protected bool swigCMemOwn;

  internal MetaBitmap(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper yields a zero handle, so native calls receive a null pointer instead of managed
  /// code throwing.
  /// </summary>
  internal static HandleRef getCPtr(MetaBitmap obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~MetaBitmap() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // Serialises concurrent Dispose calls so that the handle check and the deletion happen only
    // once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MetaBitmap(swigCPtr);
        }
        // The handle is zeroed even when not owned, so later calls pass a null pointer to native
        // functions.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public MetaBitmap() : this(LumaSWIGWrapperPINVOKE.new_MetaBitmap__SWIG_0(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the given shared-pointer wrapper's handle (zero if null) to native construction, and
  /// this wrapper owns the result.
  /// </summary>
  public MetaBitmap(SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t metaBitmap) : this(LumaSWIGWrapperPINVOKE.new_MetaBitmap__SWIG_1(SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t.getCPtr(metaBitmap)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public IntPtr Buffer() {
    IntPtr ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Buffer(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetWidth() {
    uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetHeight() {
    uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Unlike width and height, stride is signed, so its value may be negative.
  /// </summary>
  public int GetStride() {
    int ret = LumaSWIGWrapperPINVOKE.MetaBitmap_GetStride(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint Width {
    get {
      uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Width_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public uint Height {
    get {
      uint ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Height_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public int Stride {
    get {
      int ret = LumaSWIGWrapperPINVOKE.MetaBitmap_Stride_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

}

}
