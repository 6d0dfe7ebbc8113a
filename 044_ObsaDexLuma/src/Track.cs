namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A <code>Track</code> represents a sequence of media on a timeline.  It has attributes including:
/// <list type="bullet">
/// <item><description>Its visibility, mute state, and lock state</description></item>
/// <item><description>Its overall audio volume</description></item>
/// <item><description>Track Matte attributes, indicating how this track's visibility adjusts relative to a preceding track</description></item>
/// </list>
/// <para>Before getting TrackAttributes it is neccesary to get the underlying <code>CSMediaLib::Track</code>
/// via an <code>Document.TrackWithIndex</code> or <code>Document.TrackWithID</code> call.</para>
/// </summary>
public class Track : SimpleObject {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base class receives the pointer converted by Track_SWIGUpcast, while swigCPtr keeps the
  /// unconverted one, and Track calls use swigCPtr. cMemoryOwn decides whether Dispose deletes the
  /// native object.
  /// </summary>
  internal Track(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.Track_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Track obj) {
    // A null Track maps to a zero handle, so the native side receives a null pointer instead of
    // the managed call failing.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Transfers ownership of the native Track out of this wrapper. The wrapper is disposed without
  /// deleting the native object, and its pointer is returned. Throws if this wrapper does not own
  /// the memory, and a null argument yields a zero handle.
  /// </summary>
  internal static HandleRef swigRelease(Track obj) {
    if (obj != null) {
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      // The handle is captured before Dispose, because Dispose replaces swigCPtr with a zero
      // handle.
      HandleRef ptr = obj.swigCPtr;
      // Ownership must be dropped before Dispose runs. Otherwise Dispose would call delete_Track
      // and free the native object that is being handed to the caller.
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  protected override void Dispose(bool disposing) {
    // The lock serializes Dispose calls on the same wrapper, so the native object is deleted at
    // most once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete so that a later pass through this method cannot
          // delete again.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_Track(swigCPtr);
        }
        // After disposal the handle is zero, so any later method call passes a null pointer to the
        // native side.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // The base is disposed on every call, including repeated calls where the handle is already
      // zero.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Default constructor.
  /// </summary>
  public Track() : this(LumaSWIGWrapperPINVOKE.new_Track__SWIG_0(), true) {
    // Native errors are not thrown across the boundary. They are recorded as pending and rethrown
    // here, so every native call is followed by this check. When this throws, the wrapper has
    // already been constructed and owns its native memory.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Construct with optional CSMediaLib::Track, CSMediaLib::CommandExecutor, or CSMediaLib::ProjectEditRate pointers.
  /// </summary>
  public Track(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Track_const_t track, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__ProjectEditRate_const_t projectEditRate) : this(LumaSWIGWrapperPINVOKE.new_Track__SWIG_1(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Track_const_t.getCPtr(track), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__ProjectEditRate_const_t.getCPtr(projectEditRate)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Provide an overridable check for class validity!
  /// </summary>
  public override bool IsValid() {
    // After Dispose, swigCPtr is a zero handle and this call still passes it to the native side.
    bool ret = LumaSWIGWrapperPINVOKE.Track_IsValid(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Convrt to an AudiateTrack.
  /// </summary>
  public SWIGTYPE_p_SimpleAudiateTrack AsAudiateTrack() {
    SWIGTYPE_p_SimpleAudiateTrack ret = new SWIGTYPE_p_SimpleAudiateTrack(LumaSWIGWrapperPINVOKE.Track_AsAudiateTrack(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Get the Track's name.
  /// </summary>
  public string GetName() {
    string ret = LumaSWIGWrapperPINVOKE.Track_GetName(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the Track's name.
  /// </summary>
  public void SetName(string name) {
    LumaSWIGWrapperPINVOKE.Track_SetName(swigCPtr, name);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Query for visible media object or gap at <c>time</c>
  /// </summary>
  public bool HasMediaAtTime(long time) {
    bool ret = LumaSWIGWrapperPINVOKE.Track_HasMediaAtTime(swigCPtr, time);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Retrieve Media On Track at time
  /// </summary>
  public Media MediaAtTime(long time) {
    // The result is created with ownership set to true, so the wrapper is responsible for the
    // native object it wraps. A new wrapper is made on every call.
    Media ret = new Media(LumaSWIGWrapperPINVOKE.Track_MediaAtTime(swigCPtr, time), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Add media to track starting at a given time.
  /// This is not ripple edit, other items currently on the track that
  /// overlap will be trimmed.
  /// </summary>
  public void AddMediaAtTime(long time, Media media) {
    LumaSWIGWrapperPINVOKE.Track_AddMediaAtTime(swigCPtr, time, Media.getCPtr(media));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Remove all Media from this track.
  /// </summary>
  public void RemoveAllMedia() {
    LumaSWIGWrapperPINVOKE.Track_RemoveAllMedia(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return any media that intersects with the time range provided
  /// </summary>
  public MediaVector MediasIntersectingRange(SWIGTYPE_p_CSTimeRange timeRange) {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.Track_MediasIntersectingRange(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(timeRange)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Combine adjacent or overlapping media lefted then right media
  /// with consideration of the left meda's beginning and the right meda's ending;
  /// both media must be on same track.
  /// </summary>
  public Media StitchMedia(Media leftMedia, Media rightMedia) {
    // Per the summary, both media must be on this track. The left media's beginning and the right
    // media's ending bound the stitched result, which comes back as a new owning wrapper.
    Media ret = new Media(LumaSWIGWrapperPINVOKE.Track_StitchMedia(swigCPtr, Media.getCPtr(leftMedia), Media.getCPtr(rightMedia)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Ripple move all media (assumes contiguous track)
  /// </summary>
  public void RippleMove(long time, long duration) {
    // The summary states that this assumes a contiguous track.
    LumaSWIGWrapperPINVOKE.Track_RippleMove(swigCPtr, time, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Ripple delete all media included in startTime -> startTime+duration
  /// </summary>
  public void RippleDelete(long startTime, long duration) {
    // The range runs from startTime to startTime + duration. For example, startTime 100 with
    // duration 50 covers 100 to 150.
    LumaSWIGWrapperPINVOKE.Track_RippleDelete(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Ripple delete all media included in startTime -> startTime+duration and stitch the left and right portions in one continuous media
  /// </summary>
  public void RippleDeleteAndStitch(long startTime, long duration) {
    // Uses the same range as RippleDelete, so startTime 100 with duration 50 covers 100 to 150.
    // The media on either side of that range are then joined into one.
    LumaSWIGWrapperPINVOKE.Track_RippleDeleteAndStitch(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Ripple insert new media on track
  /// </summary>
  public void RippleInsert(long time, Media media) {
    LumaSWIGWrapperPINVOKE.Track_RippleInsert(swigCPtr, time, Media.getCPtr(media));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Splits (cuts) the media object at the specified time.
  /// </summary>
  public void Split(long time) {
    LumaSWIGWrapperPINVOKE.Track_Split(swigCPtr, time);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Copies a portion of a track starting at <c>startTime</c> for <c>duration</c>.
  /// </summary>
  public void Copy(long startTime, long duration) {
    // The copied portion spans startTime to startTime + duration. Paste places the clipboard
    // contents, which Clipboard also exposes.
    LumaSWIGWrapperPINVOKE.Track_Copy(swigCPtr, startTime, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Pastes the clipping in the clipboard at the specified time.
  /// </summary>
  public void Paste(long time) {
    LumaSWIGWrapperPINVOKE.Track_Paste(swigCPtr, time);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return the underlying clipboard shared pointer.
  /// </summary>
  public SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Clipping_t Clipboard() {
    SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Clipping_t ret = new SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Clipping_t(LumaSWIGWrapperPINVOKE.Track_Clipboard(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the MediaVector.
  /// </summary>
  public MediaVector MediaVector() {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.Track_MediaVector(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the EditRate
  /// </summary>
  public SWIGTYPE_p_boost__rationalT_unsigned_long_t EditRate() {
    SWIGTYPE_p_boost__rationalT_unsigned_long_t ret = new SWIGTYPE_p_boost__rationalT_unsigned_long_t(LumaSWIGWrapperPINVOKE.Track_EditRate(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the EditFPS
  /// </summary>
  public int EditFPS() {
    int ret = LumaSWIGWrapperPINVOKE.Track_EditFPS(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return end time of track.
  /// </summary>
  public long EndTime() {
    long ret = LumaSWIGWrapperPINVOKE.Track_EndTime(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the effects list
  /// </summary>
  public SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t Effects() {
    SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t ret = new SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t(LumaSWIGWrapperPINVOKE.Track_Effects(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Add an effect copy to the effects list
  /// </summary>
  public void AddEffect(Effect effect) {
    LumaSWIGWrapperPINVOKE.Track_AddEffect(swigCPtr, Effect.getCPtr(effect));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Remove an effect based on identity
  /// </summary>
  public void RemoveEffect(Effect effect) {
    LumaSWIGWrapperPINVOKE.Track_RemoveEffect(swigCPtr, Effect.getCPtr(effect));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return the matte mode.
  /// </summary>
  public int TrackMatteMode() {
    int ret = LumaSWIGWrapperPINVOKE.Track_TrackMatteMode(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the new matte mode.
  /// </summary>
  public void SetTrackMatteMode(int newTrackMatteMode) {
    // No range check is made on the managed side, and the int goes straight to the native call.
    LumaSWIGWrapperPINVOKE.Track_SetTrackMatteMode(swigCPtr, newTrackMatteMode);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SilenceRange(SWIGTYPE_p_CSTimeRange range, long rampTime) {
    LumaSWIGWrapperPINVOKE.Track_SilenceRange__SWIG_0(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range), rampTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SilenceRange(SWIGTYPE_p_CSTimeRange range) {
    // Without rampTime this calls a separate native entry point, so the ramp used is whatever that
    // native overload applies.
    LumaSWIGWrapperPINVOKE.Track_SilenceRange__SWIG_1(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RestoreAudioRange(SWIGTYPE_p_CSTimeRange range, long rampTime) {
    LumaSWIGWrapperPINVOKE.Track_RestoreAudioRange__SWIG_0(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range), rampTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RestoreAudioRange(SWIGTYPE_p_CSTimeRange range) {
    // Without rampTime this calls a separate native entry point, so the ramp used is whatever that
    // native overload applies.
    LumaSWIGWrapperPINVOKE.Track_RestoreAudioRange__SWIG_1(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetVolumeInRange(SWIGTYPE_p_CSTimeRange range, double volume, long rampTime) {
    LumaSWIGWrapperPINVOKE.Track_SetVolumeInRange__SWIG_0(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range), volume, rampTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetVolumeInRange(SWIGTYPE_p_CSTimeRange range, double volume) {
    // Without rampTime this calls a separate native entry point. The volume double is passed on
    // with no managed-side check.
    LumaSWIGWrapperPINVOKE.Track_SetVolumeInRange__SWIG_1(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range), volume);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void DeleteRange(SWIGTYPE_p_CSTimeRange range) {
    LumaSWIGWrapperPINVOKE.Track_DeleteRange(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(range));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_std__vectorT_CSTimeRange_t SilencedRanges() {
    SWIGTYPE_p_std__vectorT_CSTimeRange_t ret = new SWIGTYPE_p_std__vectorT_CSTimeRange_t(LumaSWIGWrapperPINVOKE.Track_SilencedRanges(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the volume
  /// </summary>
  public SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter Volume() {
    SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter ret = new SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter(LumaSWIGWrapperPINVOKE.Track_Volume(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the Transcription
  /// </summary>
  public SWIGTYPE_p_SimpleStringParameter Transcription() {
    SWIGTYPE_p_SimpleStringParameter ret = new SWIGTYPE_p_SimpleStringParameter(LumaSWIGWrapperPINVOKE.Track_Transcription(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Return the hidden state
  /// </summary>
  public bool IsHidden() {
    bool ret = LumaSWIGWrapperPINVOKE.Track_IsHidden(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the hidden state
  /// </summary>
  public void SetHidden(bool hidden) {
    LumaSWIGWrapperPINVOKE.Track_SetHidden(swigCPtr, hidden);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return the audible state
  /// </summary>
  public bool IsAudible() {
    bool ret = LumaSWIGWrapperPINVOKE.Track_IsAudible(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the muted (un-audible) state
  /// </summary>
  public void SetMuted(bool muted) {
    // The sense is inverted relative to IsAudible: per the summaries, SetMuted(true) corresponds
    // to IsAudible reporting false.
    LumaSWIGWrapperPINVOKE.Track_SetMuted(swigCPtr, muted);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return the locked state
  /// </summary>
  public bool IsLocked() {
    bool ret = LumaSWIGWrapperPINVOKE.Track_IsLocked(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the locked state
  /// </summary>
  public void SetLocked(bool locked) {
    LumaSWIGWrapperPINVOKE.Track_SetLocked(swigCPtr, locked);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Return the magnetic state
  /// </summary>
  public bool IsMagnetic() {
    bool ret = LumaSWIGWrapperPINVOKE.Track_IsMagnetic(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Set the magnetic state
  /// </summary>
  public void SetMagnetic(bool magnetic) {
    LumaSWIGWrapperPINVOKE.Track_SetMagnetic(swigCPtr, magnetic);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
