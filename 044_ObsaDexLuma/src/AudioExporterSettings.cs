/*
 * A derived wrapper that adds a smooth-audio flag to the exporter settings and shares the base
 * class's ownership flag.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class AudioExporterSettings : AIExporterSettings {
  /// <summary>
  /// Holds the derived pointer. The base class keeps its own handle to the upcast pointer, which
  /// may differ from this one.
  /// </summary>
  private HandleRef swigCPtr;

  internal AudioExporterSettings(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.AudioExporterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(AudioExporterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(AudioExporterSettings obj) {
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
  /// There is no finalizer here: the base finalizer calls Dispose(false), which dispatches to this
  /// override.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_AudioExporterSettings(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // This runs after the derived delete has cleared swigCMemOwn, so the base call only zeroes
      // its own handle. An owned object is therefore deleted once through
      // delete_AudioExporterSettings and not again through delete_AIExporterSettings.
      base.Dispose(disposing);
    }
  }

  public bool GetSmoothAudio() {
    bool ret = LumaSWIGWrapperPINVOKE.AudioExporterSettings_GetSmoothAudio(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetSmoothAudio(bool arg0) {
    LumaSWIGWrapperPINVOKE.AudioExporterSettings_SetSmoothAudio(swigCPtr, arg0);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public AudioExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_AudioExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
