/*
 * Wraps a native MP4 export settings object so managed code can read and change frame rate,
 * keyframe spacing, output size, video profile and quality, bitrates, the audio and GPU flags, and
 * the content labeling and credential settings it overrides from AIExporterSettings. Each accessor
 * forwards to a LumaSWIGWrapperPINVOKE entry point with the native handle held in swigCPtr, then
 * rethrows any exception the native side left pending. The base class shares ownership through
 * swigCMemOwn: getCPtr lends the handle, swigRelease gives it away, and Dispose frees the native
 * object only while this wrapper still owns it.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// No setting is cached in managed fields; the only state here is the handle, and every getter asks
/// the native side for the value again.
/// </summary>
public class MP4ExporterSettings : AIExporterSettings {
  /// <summary>
  /// Handle to the native MP4ExporterSettings, reset to a zero handle by Dispose; HandleRef keeps
  /// this wrapper from being collected while a native call that received it is still running.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class gets the pointer converted by MP4ExporterSettings_SWIGUpcast, while this class
  /// keeps the unconverted cPtr for its own calls; cMemoryOwn goes to the base, which holds the
  /// swigCMemOwn flag read below.
  /// </summary>
  internal MP4ExporterSettings(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(MP4ExporterSettings obj) {
    // A null wrapper maps to a zero handle, so a missing settings object can be passed to native
    // code without a null check.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the native object over to the caller. For an owning wrapper the flag is cleared first,
  /// so the Dispose call below only detaches the wrapper and deletes nothing, and the saved handle
  /// is returned. A non-owning wrapper throws instead, and null yields a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(MP4ExporterSettings obj) {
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
  /// The lock on this object keeps two Dispose calls from both passing the zero check and deleting
  /// twice; after the first run the handle is zero and later calls go straight to base.Dispose.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock (this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete and before base.Dispose runs, so the base
          // already sees the memory as no longer owned.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_MP4ExporterSettings(swigCPtr);
        }
        // The handle is zeroed even when this wrapper did not own the memory, so a later call
        // through it passes a zero pointer instead of one that may have been freed.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Creates a new native settings object owned by this wrapper; the base and the handle are set by
  /// the chained constructor before the pending-exception check below can throw.
  /// </summary>
  public MP4ExporterSettings() : this(LumaSWIGWrapperPINVOKE.new_MP4ExporterSettings(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned wrapper is built with ownership false, so disposing it never calls a delete on
  /// the CodecLib settings it points to.
  /// </summary>
  public SWIGTYPE_p_CodecLib__MP4ExporterSettings ExporterSettings() {
    SWIGTYPE_p_CodecLib__MP4ExporterSettings ret = new SWIGTYPE_p_CodecLib__MP4ExporterSettings(LumaSWIGWrapperPINVOKE.MP4ExporterSettings_ExporterSettings(swigCPtr), false);
    // A failure in the native call is left as a pending exception and not as a return value; this
    // check retrieves and throws it before ret reaches the caller. Every method and property
    // accessor in these files repeats the same check right after its native call.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetOutputFrameRate(float outputFrameRate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputFrameRate(swigCPtr, outputFrameRate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public float GetOutputFrameRate() {
    float ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputFrameRate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The interval is passed on unchecked; no range is enforced in managed code.
  /// </summary>
  public void SetKeyframeInterval(int keyframeInterval) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetKeyframeInterval(swigCPtr, keyframeInterval);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetKeyframeInterval() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetKeyframeInterval(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call adds one keyframe time, and csTime is passed on as given; this class has no getter
  /// or remove for the times already added.
  /// </summary>
  public void AddKeyframeTime(long csTime) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_AddKeyframeTime(swigCPtr, csTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetOutputWidth() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetOutputWidth(int width) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputWidth(swigCPtr, width);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetOutputHeight() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetOutputHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetOutputHeight(int height) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetOutputHeight(swigCPtr, height);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The native int is cast straight to MP4VideoProfile, and C# does not check such casts, so a
  /// number with no named member still comes back as an MP4VideoProfile value.
  /// </summary>
  public MP4VideoProfile GetVideoProfile() {
    MP4VideoProfile ret = (MP4VideoProfile)LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoProfile(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetVideoProfile(MP4VideoProfile videoProfile) {
    // The enum crosses to native code as its int value, so the member values of MP4VideoProfile
    // have to match the native enumeration.
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoProfile(swigCPtr, (int)videoProfile);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoQuality() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoQuality(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetVideoQuality(int videoQuality) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoQuality(swigCPtr, videoQuality);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetVideoBitrate() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetVideoBitrate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The bitrate is an int passed on unchecked, like the audio bitrate below.
  /// </summary>
  public void SetVideoBitrate(int bitrate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetVideoBitrate(swigCPtr, bitrate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetAudioBitrate() {
    int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetAudioBitrate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetAudioBitrate(int bitrate) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetAudioBitrate(swigCPtr, bitrate);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool GetWillEncodeAudio() {
    bool ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetWillEncodeAudio(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetWillEncodeAudio(bool willEncodeAudio) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetWillEncodeAudio(swigCPtr, willEncodeAudio);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool GetUseGpuEncoding() {
    bool ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetUseGpuEncoding(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetUseGpuEncoding(bool useGpuEncoding) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetUseGpuEncoding(swigCPtr, useGpuEncoding);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the AIExporterSettings member, so a caller holding the base type still reaches the
  /// MP4-specific native entry point. The policy is cast to int and back in the same way as the
  /// video profile.
  /// </summary>
  public override AIContentLabelingPolicy GetAIContentLabelingPolicy() {
    AIContentLabelingPolicy ret = (AIContentLabelingPolicy)LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetAIContentLabelingPolicy(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void SetAIContentLabelingPolicy(AIContentLabelingPolicy policy) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetAIContentLabelingPolicy(swigCPtr, (int)policy);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public override string GetContentCredentialsServiceBaseUrl() {
    string ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetContentCredentialsServiceBaseUrl(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The URL text is only stored and read back through native calls; nothing here validates it.
  /// </summary>
  public override void SetContentCredentialsServiceBaseUrl(string value) {
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetContentCredentialsServiceBaseUrl(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The provider comes back as an opaque, non-owning wrapper around a native function object, so
  /// disposing it frees nothing.
  /// </summary>
  public override SWIGTYPE_p_std__functionT_std__string_fF_t GetC2PAAccessTokenProvider() {
    SWIGTYPE_p_std__functionT_std__string_fF_t ret = new SWIGTYPE_p_std__functionT_std__string_fF_t(LumaSWIGWrapperPINVOKE.MP4ExporterSettings_GetC2PAAccessTokenProvider(swigCPtr), false);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override void SetC2PAAccessTokenProvider(SWIGTYPE_p_std__functionT_std__string_fF_t value) {
    // Only the native pointer of value is passed on. The managed wrapper is not released, so it
    // keeps whatever ownership flag it had.
    LumaSWIGWrapperPINVOKE.MP4ExporterSettings_SetC2PAAccessTokenProvider(swigCPtr, SWIGTYPE_p_std__functionT_std__string_fF_t.getCPtr(value));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The properties below call separate _set and _get native entry points, not the Get and Set
  /// methods above. This file has no property for the bitrates, the audio flag or the
  /// content-credential settings.
  /// </summary>
  public float OutputFrameRate {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputFrameRate_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      float ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputFrameRate_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int KeyframeInterval {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_KeyframeInterval_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_KeyframeInterval_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int OutputWidth {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputWidth_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputWidth_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public int OutputHeight {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputHeight_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_OutputHeight_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// The same int cast as in GetVideoProfile and SetVideoProfile applies in both directions.
  /// </summary>
  public MP4VideoProfile VideoProfile {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoProfile_set(swigCPtr, (int)value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      MP4VideoProfile ret = (MP4VideoProfile)LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoProfile_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public bool UseGpuEncoding {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_UseGpuEncoding_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      bool ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_UseGpuEncoding_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Quality is an int passed on unchecked; no range is enforced in managed code.
  /// </summary>
  public int VideoQuality {
    set {
      LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoQuality_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    }
    get {
      int ret = LumaSWIGWrapperPINVOKE.MP4ExporterSettings_VideoQuality_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
