/*
 * Exposes native integer constants and backend checks as static members. The constants are read
 * through native getters once, when the class is initialized. The checks pass the backend enum as
 * an int and rethrow any pending native exception.
 */
namespace ObsaDex.Luma {
public class LumaSWIGWrapper {
  /// <summary>
  /// Each value comes from a native getter at type initialization, so reading these fields makes no
  /// further native calls.
  /// </summary>
  public static readonly  int AUTORAMP = LumaSWIGWrapperPINVOKE.AUTORAMP_get();
  public static readonly  int DEF_MP4_VIDEO_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_BITRATE_get();
  public static readonly  int DEF_MP4_VIDEO_MAX_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_BITRATE_get();
  public static readonly  int DEF_MP4_VIDEO_MIN_BITRATE = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MIN_BITRATE_get();
  public static readonly  int DEF_MP4_VIDEO_QUALITY = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_QUALITY_get();
  public static readonly  int DEF_MP4_VIDEO_KEYFRAME_INTERVAL = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get();
  public static readonly  int DEF_MP4_VIDEO_MAX_B_FRAMES = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_B_FRAMES_get();
  public static readonly  int DEF_MP4_VIDEO_MAX_WIDTH = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_WIDTH_get();
  public static readonly  int DEF_MP4_VIDEO_MAX_HEIGHT = LumaSWIGWrapperPINVOKE.DEF_MP4_VIDEO_MAX_HEIGHT_get();

  public static bool IsWebGPU(RendererBackEnd backEnd) {
    // The enum is cast to its integer value for the native boundary, so its members must match the
    // numbering used on the native side.
    bool ret = LumaSWIGWrapperPINVOKE.IsWebGPU((int)backEnd);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool IsWARP(RendererBackEnd backEnd) {
    bool ret = LumaSWIGWrapperPINVOKE.IsWARP((int)backEnd);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
