/*
 * Wraps a native render-settings object. The public constructor creates the object and owns it,
 * and each property get or set calls straight into native code. After every call, an error the
 * native side recorded is rethrown as a managed exception. Nothing is cached on the managed side,
 * so a setter changes the native object at once. Dispose or the finalizer frees the native object
 * once.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Settings that a renderer reads for each render: back end, GPU, captions and resource folders.
/// </summary>
public class RenderOptions : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; the internal constructor can pass false
  /// for an object owned elsewhere.
  /// </summary>
  protected bool swigCMemOwn;

  internal RenderOptions(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    // HandleRef keeps this wrapper reachable during each native call, so the finalizer cannot free
    // the object mid-call.
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(RenderOptions obj) {
    // A null wrapper becomes a zero handle, which is what the native call then receives.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RenderOptions() {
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
          // Cleared before deleting, so a repeated Dispose, or the finalizer after it, skips the
          // delete.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_RenderOptions(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public RenderOptions() : this(LumaSWIGWrapperPINVOKE.new_RenderOptions(), true) {
    // The native constructor records an error instead of throwing; it is rethrown here, after the
    // wrapper already owns whatever pointer came back.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool ShouldRenderCaptions {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_ShouldRenderCaptions_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      bool ret = LumaSWIGWrapperPINVOKE.RenderOptions_ShouldRenderCaptions_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public RendererBackEnd RendererBackEnd {
    set {
      // Sent as its int value, so the numbering of RendererBackEnd must match the native one.
      LumaSWIGWrapperPINVOKE.RenderOptions_RendererBackEnd_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      RendererBackEnd ret = (RendererBackEnd)LumaSWIGWrapperPINVOKE.RenderOptions_RendererBackEnd_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public string GpuName {
    set {
      LumaSWIGWrapperPINVOKE.RenderOptions_GpuName_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      string ret = LumaSWIGWrapperPINVOKE.RenderOptions_GpuName_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    }
  }

  public void SetClientResourcePaths(ClientResourcePaths clientResourcePaths) {
    // A null argument is sent as a zero handle.
    LumaSWIGWrapperPINVOKE.RenderOptions_SetClientResourcePaths(swigCPtr, ClientResourcePaths.getCPtr(clientResourcePaths));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetLocalizedResourceProvider(LocalizedResourceProvider localizedResourceProvider) {
    LumaSWIGWrapperPINVOKE.RenderOptions_SetLocalizedResourceProvider(swigCPtr, LocalizedResourceProvider.getCPtr(localizedResourceProvider));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
