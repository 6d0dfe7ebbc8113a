/*
 * Wraps one native resource-path object in a managed proxy. The public constructor creates the
 * object through LumaSWIGWrapperPINVOKE and takes ownership of it. Each setter forwards one path,
 * or a String_Vector of folders, and Dispose or the finalizer deletes the object exactly once.
 * After every native call the proxy checks SWIGPendingException, so an error raised by the native
 * side during that call is thrown on the calling thread before any other native call can run.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The folders and files of resources (media images, keystrokes, cursors, device frames, colour LUTs) that the renderer loads.
/// </summary>
public class ClientResourcePaths : IDisposable {
  /// <summary>
  /// Holding the pointer as a HandleRef keeps this proxy reachable until a native call that uses it
  /// returns, so the finalizer can't delete the object in the middle of that call. The handle is
  /// zero after disposal.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// This flag is true only while this proxy must delete the native object. Dispose clears it
  /// before deleting, so the delete runs at most once.
  /// </summary>
  protected bool swigCMemOwn;

  internal ClientResourcePaths(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null proxy yields a zero handle, so native code receives a null pointer instead of managed
  /// code failing with a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(ClientResourcePaths obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ClientResourcePaths() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // The handle is reset to zero afterwards, so a second Dispose, or the finalizer after
      // Dispose, does nothing. A proxy that doesn't own its object only drops its handle.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_ClientResourcePaths(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public ClientResourcePaths() : this(LumaSWIGWrapperPINVOKE.new_ClientResourcePaths(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetMediaImagesFolder(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetMediaImagesFolder(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetKeystrokeInformationDirectory(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetKeystrokeInformationDirectory(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetKeystrokeImagesDirectory(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetKeystrokeImagesDirectory(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetCursorSoundFXFolder(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetCursorSoundFXFolder(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetDeviceFrameFolders(String_Vector folders) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetDeviceFrameFolders(swigCPtr, String_Vector.getCPtr(folders));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetColorLUTFolders(String_Vector folders) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetColorLUTFolders(swigCPtr, String_Vector.getCPtr(folders));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetCursorImagesFolder(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetCursorImagesFolder(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetCursorImagePacksFolder(string value) {
    LumaSWIGWrapperPINVOKE.ClientResourcePaths_SetCursorImagePacksFolder(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
