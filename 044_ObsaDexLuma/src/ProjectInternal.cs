/*
 * Wraps a native project object so managed code can drive it through the P/Invoke entry points in
 * LumaSWIGWrapperPINVOKE. Each instance holds one native pointer in swigCPtr and passes it to
 * every instance call. Static factories and constructors build a new native object and take
 * ownership of it. Dispose, or swigRelease, gives that ownership up. Every call follows the same
 * order: invoke the native entry point, check SWIGPendingException, rethrow any error recorded
 * during the call, then return the result. Disposal is guarded by a lock and by zeroing the
 * pointer, so the native object is deleted at most once.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma;

/// <summary>
/// Managed proxy for a native project that derives from SimpleObject. The base class holds the
/// ownership flag swigCMemOwn, which this class reads and clears. This class keeps its own pointer
/// for the calls specific to ProjectInternal.
/// </summary>
public class ProjectInternal : SimpleObject {
  /// <summary>
  /// Native pointer for this object, paired with this wrapper. Because the HandleRef holds this
  /// wrapper as its target, the garbage collector cannot finalize the wrapper while a native call
  /// using the pointer is still running. Dispose sets the pointer to IntPtr.Zero.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// Passes the upcast pointer to the base, because in C++ a pointer to a base subobject can differ
  /// from the derived pointer. The base therefore always works with the pointer its native calls
  /// expect, while this class keeps the original. cMemoryOwn decides whether Dispose deletes the
  /// native object.
  /// </summary>
  internal ProjectInternal(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.ProjectInternal_SWIGUpcast(cPtr), cMemoryOwn) {
    // Stores the un-upcast pointer. Every ProjectInternal entry point in this file takes this
    // field, not the base pointer.
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gets the handle to pass when a ProjectInternal is a native argument, as Clone does. The
  /// wrapper keeps ownership.
  /// </summary>
  internal static HandleRef getCPtr(ProjectInternal obj) {
    // A null wrapper becomes a zero handle instead of throwing. For example, Clone(null) sends
    // IntPtr.Zero to the native side, and what happens next is decided there.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Hands the native pointer over to the caller and drops this wrapper's claim on it. After this
  /// call, the wrapper is disposed and will never delete the native object.
  /// </summary>
  internal static HandleRef swigRelease(ProjectInternal obj) {
    if (obj != null) {
      // Only a wrapper that owns its native object can give that ownership away. A wrapper built
      // with cMemoryOwn false, or one already released or disposed, throws here.
      if (!obj.swigCMemOwn)
        throw new ApplicationException("Cannot release ownership as memory is not owned");
      // The pointer must be read before Dispose runs, because Dispose sets swigCPtr to zero.
      HandleRef ptr = obj.swigCPtr;
      // The flag is cleared before Dispose, so the owning branch in Dispose is skipped and the
      // returned pointer stays alive.
      obj.swigCMemOwn = false;
      // Dispose zeroes this wrapper's pointer and runs the base clean-up. Any later instance call
      // on this wrapper therefore passes IntPtr.Zero.
      obj.Dispose();
      return ptr;
    } else {
      // For a null wrapper, returns the same zero handle that getCPtr gives, with no exception.
      return new HandleRef(null, IntPtr.Zero);
    }
  }

  /// <summary>
  /// Deletes the native object only when this wrapper owns it, then clears the pointer and lets the
  /// base class clean up its own state. Calling it again does nothing to the native side, because
  /// the handle is already zero.
  /// </summary>
  protected override void Dispose(bool disposing) {
    // Locking on the instance makes concurrent Dispose calls run one at a time. Without the lock,
    // two threads could both see a non-zero handle with the flag set and delete the object twice.
    lock(this) {
      // A zero handle means an earlier Dispose or swigRelease already ran, so there is nothing
      // native left to delete.
      if (swigCPtr.Handle != IntPtr.Zero) {
        // A non-owning wrapper only drops its reference. The native object belongs to someone
        // else, and deleting it here would free memory that is still in use.
        if (swigCMemOwn) {
          // The flag is cleared before the delete call, so even if delete_ProjectInternal throws,
          // a later Dispose will not try the delete again.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_ProjectInternal(swigCPtr);
        }
        // A zero handle marks this wrapper as spent. Any later Dispose skips the whole block.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Runs inside the lock and on every path, including the path where the handle was already
      // zero, so the base can release its own state.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Creates a native project with no arguments and takes ownership of it. If the native
  /// constructor recorded an error, the exception is thrown right after, before the caller receives
  /// the object.
  /// </summary>
  public ProjectInternal() : this(LumaSWIGWrapperPINVOKE.new_ProjectInternal__SWIG_0(), true) {
    // Native errors cannot cross the P/Invoke boundary as exceptions. The native side records
    // them, and this check rethrows them on the managed side. The same check follows every native
    // call in this file, and skipping it would let a failed call look like a success.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds an owned native project from an existing rate object. The argument's native pointer is
  /// passed, and a null argument becomes a zero handle through that type's getCPtr.
  /// </summary>
  public ProjectInternal(SWIGTYPE_p_boost__rationalT_unsigned_long_t editRate) : this(LumaSWIGWrapperPINVOKE.new_ProjectInternal__SWIG_1(SWIGTYPE_p_boost__rationalT_unsigned_long_t.getCPtr(editRate)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds an owned native project from a plain integer. The value is passed through unchanged,
  /// with no range check on this side.
  /// </summary>
  public ProjectInternal(int editFrameRate) : this(LumaSWIGWrapperPINVOKE.new_ProjectInternal__SWIG_2(editFrameRate), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds an owned native project around an existing shared_ptr wrapper. Only the argument's
  /// pointer is passed, so the caller's wrapper keeps its own ownership.
  /// </summary>
  public ProjectInternal(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Project_t project) : this(LumaSWIGWrapperPINVOKE.new_ProjectInternal__SWIG_3(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Project_t.getCPtr(project)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static factory that returns an owned wrapper around a new native project built from the given
  /// string. Which id strings are accepted is decided on the native side.
  /// </summary>
  public static ProjectInternal NewWithNoCommands(string projectIdStr) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_NewWithNoCommands(projectIdStr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds an owned project from JSON text held in memory, together with a relative path and a
  /// flag. The string contents are marshalled to the native call as they are.
  /// </summary>
  public static ProjectInternal FromJSON(string filecontents, string relativePath, bool forceOfflineSources) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSON__SWIG_0(filecontents, relativePath, forceOfflineSources), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same as the three-argument form, except that it calls a separate native entry point. The C#
  /// side supplies no value for the omitted flag.
  /// </summary>
  public static ProjectInternal FromJSON(string filecontents, string relativePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSON__SWIG_1(filecontents, relativePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// JSON-text factory that takes only the contents and uses its own native entry point. Any value
  /// for the missing arguments comes from the native side.
  /// </summary>
  public static ProjectInternal FromJSON(string filecontents) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSON__SWIG_2(filecontents), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern as FromJSON, but the first argument is a file path that the native side opens and
  /// reads. File and parse errors therefore surface only as rethrown pending exceptions.
  /// </summary>
  public static ProjectInternal FromJSONFile(string jsonFilePath, string relativePath, bool forceOfflineSources) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFile__SWIG_0(jsonFilePath, relativePath, forceOfflineSources), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONFile(string jsonFilePath, string relativePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFile__SWIG_1(jsonFilePath, relativePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONFile(string jsonFilePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFile__SWIG_2(jsonFilePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new owned wrapper for the project produced natively from other. Disposing the result
  /// deletes only that new native object, not other's. Passing null sends a zero handle.
  /// </summary>
  public static ProjectInternal Clone(ProjectInternal other) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_Clone(ProjectInternal.getCPtr(other)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Overrides the base check by asking the native object for this class's own validity result,
  /// using this class's pointer rather than the base one.
  /// </summary>
  public override bool IsValid() {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_IsValid(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wraps the native return pointer in a new wrapper, passing true as the ownership flag. The same
  /// pattern applies to the other accessors that return wrapper types.
  /// </summary>
  public SWIGTYPE_p_SimpleTimeline Timeline() {
    SWIGTYPE_p_SimpleTimeline ret = new SWIGTYPE_p_SimpleTimeline(LumaSWIGWrapperPINVOKE.ProjectInternal_Timeline(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleMixer Mixer() {
    SWIGTYPE_p_SimpleMixer ret = new SWIGTYPE_p_SimpleMixer(LumaSWIGWrapperPINVOKE.ProjectInternal_Mixer(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the tracks as a TrackVector wrapper built with the ownership flag set. Each call makes
  /// a new wrapper from a fresh native return value.
  /// </summary>
  public TrackVector Tracks() {
    TrackVector ret = new TrackVector(LumaSWIGWrapperPINVOKE.ProjectInternal_Tracks(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the source file names as a String_Vector wrapper. Each call goes back to the native
  /// side, so a value read earlier is not refreshed when the project changes.
  /// </summary>
  public String_Vector SourceFiles() {
    String_Vector ret = new String_Vector(LumaSWIGWrapperPINVOKE.ProjectInternal_SourceFiles(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__vectorT_SimpleSource_t Sources() {
    SWIGTYPE_p_std__vectorT_SimpleSource_t ret = new SWIGTYPE_p_std__vectorT_SimpleSource_t(LumaSWIGWrapperPINVOKE.ProjectInternal_Sources(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sends a JSON string of commands to the native project and returns its boolean result. The text
  /// is forwarded unchanged, with no parsing on this side.
  /// </summary>
  public bool ExecuteCommandsJSONString(string commandsJSONString) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ExecuteCommandsJSONString(swigCPtr, commandsJSONString);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Asks the native project for a new mixer and wraps the pointer it returns.
  /// </summary>
  public SWIGTYPE_p_SimpleMixer CreateNewMixer() {
    SWIGTYPE_p_SimpleMixer ret = new SWIGTYPE_p_SimpleMixer(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateNewMixer(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new Track wrapper built from the native result, with the ownership flag set to true.
  /// </summary>
  public Track CreateNewTrack() {
    Track ret = new Track(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateNewTrack(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards the index unchanged. This side does no bounds check, so an out-of-range index is
  /// handled, or reported as a pending exception, by the native code.
  /// </summary>
  public void RemoveTrackAtIndex(int index) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_RemoveTrackAtIndex(swigCPtr, index);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Identifies the track by its native pointer. A null Track becomes a zero handle through
  /// Track.getCPtr.
  /// </summary>
  public void RemoveTrack(Track strack) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_RemoveTrack(swigCPtr, Track.getCPtr(strack));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the native boolean result for moving the given track. A false result comes back as a
  /// value, not as an exception.
  /// </summary>
  public bool MoveTrackUp(Track strack) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_MoveTrackUp(swigCPtr, Track.getCPtr(strack));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool MoveTrackDown(Track strack) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_MoveTrackDown(swigCPtr, Track.getCPtr(strack));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each count is read directly from the native project on every call. None of them are cached in
  /// the wrapper.
  /// </summary>
  public int NumberOfTracks() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_NumberOfTracks(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int NumberOfMedias() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_NumberOfMedias(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasAudio() {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_HasAudio(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Forwards the index without checking it against NumberOfTracks and wraps the returned pointer
  /// in an owning Track.
  /// </summary>
  public Track TrackAtIndex(int index) {
    Track ret = new Track(LumaSWIGWrapperPINVOKE.ProjectInternal_TrackAtIndex(swigCPtr, index), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasVisualMediaNoPlaceholders() {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_HasVisualMediaNoPlaceholders(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native shared_ptr value in a wrapper, with the ownership flag set. The static
  /// CreateMedia…WithCommandExecutor methods accept this type of wrapper.
  /// </summary>
  public SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t CommandExecutor() {
    SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t ret = new SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t(LumaSWIGWrapperPINVOKE.ProjectInternal_CommandExecutor(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_std__shared_ptrT_CSMediaLib__ThreadSafe_t ThreadSafe() {
    SWIGTYPE_p_std__shared_ptrT_CSMediaLib__ThreadSafe_t ret = new SWIGTYPE_p_std__shared_ptrT_CSMediaLib__ThreadSafe_t(LumaSWIGWrapperPINVOKE.ProjectInternal_ThreadSafe(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the rate as a wrapper around the native rational type. This is the same type that the
  /// rate constructor accepts.
  /// </summary>
  public SWIGTYPE_p_boost__rationalT_unsigned_long_t EditRate() {
    SWIGTYPE_p_boost__rationalT_unsigned_long_t ret = new SWIGTYPE_p_boost__rationalT_unsigned_long_t(LumaSWIGWrapperPINVOKE.ProjectInternal_EditRate(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string GetID() {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetID(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Method forms of the getters call entry points that are separate from the EditFPS and Duration
  /// properties below.
  /// </summary>
  public int GetEditFPS() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetEditFPS(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads the value directly from the native side as a 64-bit integer.
  /// </summary>
  public long GetDuration() {
    long ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetDuration(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int DurationPerFrame() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_DurationPerFrame(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads the value from the native side. The CanvasWidth property further down uses a different
  /// pair of entry points.
  /// </summary>
  public double GetCanvasWidth() {
    double ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetCanvasWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double GetCanvasHeight() {
    double ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetCanvasHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the double through unchanged. This side does not check for zero, negative or NaN
  /// values.
  /// </summary>
  public void SetCanvasWidth(double width) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetCanvasWidth(swigCPtr, width);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetCanvasHeight(double height) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetCanvasHeight(swigCPtr, height);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public SWIGTYPE_p_CSMediaLib__Color GetCanvasColor() {
    SWIGTYPE_p_CSMediaLib__Color ret = new SWIGTYPE_p_CSMediaLib__Color(LumaSWIGWrapperPINVOKE.ProjectInternal_GetCanvasColor(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the color object's native pointer. A null color becomes a zero handle.
  /// </summary>
  public void SetCanvasColor(SWIGTYPE_p_CSMediaLib__Color color) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetCanvasColor(swigCPtr, SWIGTYPE_p_CSMediaLib__Color.getCPtr(color));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the four integers through as they are. No clamping is done here, so values outside
  /// 0–255 reach the native side unchanged.
  /// </summary>
  public void SetCanvasColorRGBA(int r, int g, int b, int a) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetCanvasColorRGBA(swigCPtr, r, g, b, a);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Gets and sets a double on the native project. Nothing is stored in the wrapper.
  /// </summary>
  public double GetGain() {
    double ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetGain(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetGain(double gain) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetGain(swigCPtr, gain);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Format rate getters and setters forward plain integers each way. The setters take a parameter
  /// called unit and pass it through unchanged.
  /// </summary>
  public int GetVideoFormatFrameRate() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetVideoFormatFrameRate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetAudioFormatSampleRate() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetAudioFormatSampleRate(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetVideoFormatFrameRate(int unit) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetVideoFormatFrameRate(swigCPtr, unit);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetAudioFormatSampleRate(int unit) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetAudioFormatSampleRate(swigCPtr, unit);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Reads and writes a native boolean setting through a separate get and set pair.
  /// </summary>
  public bool GetAllowSubFrameEditing() {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetAllowSubFrameEditing(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetAllowSubFrameEditing(bool value) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetAllowSubFrameEditing(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes both bounds through unchanged. This side does not check that startTime is less than
  /// endTime.
  /// </summary>
  public bool HasVisualInRange(long startTime, long endTime) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_HasVisualInRange(swigCPtr, startTime, endTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a string-parameter object wrapped with the ownership flag set.
  /// </summary>
  public SWIGTYPE_p_SimpleStringParameter Toc() {
    SWIGTYPE_p_SimpleStringParameter ret = new SWIGTYPE_p_SimpleStringParameter(LumaSWIGWrapperPINVOKE.ProjectInternal_Toc(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool AreRemixCalloutsEnabled() {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_AreRemixCalloutsEnabled(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a transition from a name and a duration. Both are forwarded unchanged, and the native
  /// pointer that comes back is wrapped.
  /// </summary>
  public SWIGTYPE_p_SimpleTransition CreateTransition(string name, long durationPerMedia) {
    SWIGTYPE_p_SimpleTransition ret = new SWIGTYPE_p_SimpleTransition(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateTransition(swigCPtr, name, durationPerMedia), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleBehaviorEffect CreateBehaviorEffect(string name) {
    SWIGTYPE_p_SimpleBehaviorEffect ret = new SWIGTYPE_p_SimpleBehaviorEffect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateBehaviorEffect(swigCPtr, name), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Combines three behavior objects by passing their native pointers. Any of them that is null
  /// arrives as a zero handle.
  /// </summary>
  public SWIGTYPE_p_SimpleBehaviorEffect CreateCustomBehaviorEffect(SWIGTYPE_p_SimpleEdgeBehavior inBehavior, SWIGTYPE_p_SimpleCenterBehavior centerBehavior, SWIGTYPE_p_SimpleEdgeBehavior outBehavior) {
    SWIGTYPE_p_SimpleBehaviorEffect ret = new SWIGTYPE_p_SimpleBehaviorEffect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateCustomBehaviorEffect(swigCPtr, SWIGTYPE_p_SimpleEdgeBehavior.getCPtr(inBehavior), SWIGTYPE_p_SimpleCenterBehavior.getCPtr(centerBehavior), SWIGTYPE_p_SimpleEdgeBehavior.getCPtr(outBehavior)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates an edge behavior from a double and an integer type code, passing both through without
  /// checking them.
  /// </summary>
  public SWIGTYPE_p_SimpleEdgeBehavior CreateEdgeBehavior(double suggestedDurationPerCharacter, int type) {
    SWIGTYPE_p_SimpleEdgeBehavior ret = new SWIGTYPE_p_SimpleEdgeBehavior(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateEdgeBehavior(swigCPtr, suggestedDurationPerCharacter, type), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The integer type code is forwarded unchanged. Which codes are valid is decided by the native
  /// side.
  /// </summary>
  public SWIGTYPE_p_SimpleCenterBehavior CreateCenterBehavior(int type) {
    SWIGTYPE_p_SimpleCenterBehavior ret = new SWIGTYPE_p_SimpleCenterBehavior(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateCenterBehavior(swigCPtr, type), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a callout from JSON text. The duration variant adds a 64-bit duration argument.
  /// </summary>
  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateCalloutFromJson(string jsonString) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateCalloutFromJson(swigCPtr, jsonString), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateCalloutFromJsonWithDuration(string jsonString, long duration) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateCalloutFromJsonWithDuration(swigCPtr, jsonString, duration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The three remix callout creators each take a type string, and they differ only in which native
  /// entry point they call and, in one case, an added duration.
  /// </summary>
  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateRemixCallout(string type) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateRemixCallout(swigCPtr, type), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateRemixCalloutWithString(string type) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateRemixCalloutWithString(swigCPtr, type), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateRemixCalloutWithDuration(string type, long duration) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateRemixCalloutWithDuration(swigCPtr, type, duration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wraps a callout around an existing vector node. Only the node's pointer is passed, so the
  /// caller's node wrapper keeps its own ownership flag.
  /// </summary>
  public SWIGTYPE_p_CSMediaLib__SimpleCallout CreateCalloutWithVectorNode(SWIGTYPE_p_SimpleVectorNode vectorNode) {
    SWIGTYPE_p_CSMediaLib__SimpleCallout ret = new SWIGTYPE_p_CSMediaLib__SimpleCallout(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateCalloutWithVectorNode(swigCPtr, SWIGTYPE_p_SimpleVectorNode.getCPtr(vectorNode)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a vector node of the given kind. Such a node can then be passed to
  /// CreateCalloutWithVectorNode.
  /// </summary>
  public SWIGTYPE_p_SimpleVectorNode CreateVectorNode(string kind) {
    SWIGTYPE_p_SimpleVectorNode ret = new SWIGTYPE_p_SimpleVectorNode(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVectorNode(swigCPtr, kind), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Media factories take a file path and return a Media wrapper built with the ownership flag set.
  /// Errors loading the file surface as rethrown pending exceptions.
  /// </summary>
  public Media CreateVideoMediaFromFile(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVideoMediaFromFile(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds a source start and a duration to the file path. All three values are forwarded unchanged.
  /// </summary>
  public Media CreateVMFileSourceRange(string filename, long sourceStart, long sourceDuration) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVMFileSourceRange(swigCPtr, filename, sourceStart, sourceDuration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreateAudioMediaFromFile(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateAudioMediaFromFile(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreateAMFileSourceRange(string filename, long sourceStart, long sourceDuration) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateAMFileSourceRange(swigCPtr, filename, sourceStart, sourceDuration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates a Media from a file path through a general native entry point that is separate from
  /// the video and audio specific ones.
  /// </summary>
  public Media CreateMedia(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMedia(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes an integer track number together with the file path. This side does not check that the
  /// track exists.
  /// </summary>
  public Media CreateMediaFromFileAndTrack(string filename, int trackNumber) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediaFromFileAndTrack(swigCPtr, filename, trackNumber), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreateScreenIMFileFromSourceTrack(string filename, int trackNumber) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateScreenIMFileFromSourceTrack(swigCPtr, filename, trackNumber), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Selects a track of the file by passing the tag object's native pointer.
  /// </summary>
  public Media CreateMediaFromFileAndTag(string filename, SWIGTYPE_p_CSMediaLib__MediaFileStats__TrackTag trackTag) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediaFromFileAndTag(swigCPtr, filename, SWIGTYPE_p_CSMediaLib__MediaFileStats__TrackTag.getCPtr(trackTag)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static, so it uses no project pointer. The media is built only from the file path, the source
  /// bin and the command executor that are passed in.
  /// </summary>
  public static Media CreateMediaWithCommandExecutor(string filename, SWIGTYPE_p_std__shared_ptrT_SourceBin_const_t sourceBin, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediaWithCommandExecutor(filename, SWIGTYPE_p_std__shared_ptrT_SourceBin_const_t.getCPtr(sourceBin), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static form that adds a track number. It does not use this project's pointer either.
  /// </summary>
  public static Media CreateMediaFromFileAndTrackWithCommandExecutor(string filename, int trackNumber, SWIGTYPE_p_std__shared_ptrT_SourceBin_const_t sourceBin, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediaFromFileAndTrackWithCommandExecutor(filename, trackNumber, SWIGTYPE_p_std__shared_ptrT_SourceBin_const_t.getCPtr(sourceBin), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns every media built for the file as a single MediaVector. An empty vector means no media
  /// were produced.
  /// </summary>
  public MediaVector CreateMedias(string filename) {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMedias(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates placeholder media with only a duration. The sized variant also passes a width and a
  /// height as floats.
  /// </summary>
  public Media CreatePlaceholder(long duration) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreatePlaceholder(swigCPtr, duration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreatePlaceholderWithSize(long duration, float width, float height) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreatePlaceholderWithSize(swigCPtr, duration, width, height), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Creates an effect by name and wraps the result in an owning Effect.
  /// </summary>
  public Effect CreateEffect(string effectName) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateEffect(swigCPtr, effectName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Three overloads each call their own native entry point. The shorter ones send no values for
  /// the sandbox flag or the path.
  /// </summary>
  public Effect CreateVSTEffect(string effectName, bool isSandBoxed, string effectPath) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVSTEffect__SWIG_0(swigCPtr, effectName, isSandBoxed, effectPath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Effect CreateVSTEffect(string effectName, bool isSandBoxed) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVSTEffect__SWIG_1(swigCPtr, effectName, isSandBoxed), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Effect CreateVSTEffect(string effectName) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVSTEffect__SWIG_2(swigCPtr, effectName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the time range's native pointer and wraps the group that is returned.
  /// </summary>
  public SWIGTYPE_p_SimpleGroup CreateGroup(SWIGTYPE_p_CSTimeRange timeRange) {
    SWIGTYPE_p_SimpleGroup ret = new SWIGTYPE_p_SimpleGroup(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateGroup(swigCPtr, SWIGTYPE_p_CSTimeRange.getCPtr(timeRange)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds a group from a file path. Reading and parsing the file happen natively.
  /// </summary>
  public SWIGTYPE_p_SimpleGroup CreateGroupFromAssetProj(string assetProjFilePath) {
    SWIGTYPE_p_SimpleGroup ret = new SWIGTYPE_p_SimpleGroup(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateGroupFromAssetProj(swigCPtr, assetProjFilePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new owning ProjectInternal for the native project built from the media vector.
  /// Disposing it does not affect this project.
  /// </summary>
  public ProjectInternal CreateProjectFromMedia(MediaVector simpleMediaVector) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateProjectFromMedia(swigCPtr, MediaVector.getCPtr(simpleMediaVector)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The "WithString" factories mirror the methods above but call separate native entry points.
  /// Their arguments and return wrapping follow the same pattern.
  /// </summary>
  public Media CreateVMFileWithString(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateVMFileWithString(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreateAMFileWithString(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateAMFileWithString(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Media CreateMediaWithString(string filename) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediaWithString(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public MediaVector CreateMediasWithString(string filename) {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateMediasWithString(swigCPtr, filename), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public Effect CreateEffectWithString(string effectName) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateEffectWithString(swigCPtr, effectName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleTransition CreateTransitionWithString(string name, long durationPerMedia) {
    SWIGTYPE_p_SimpleTransition ret = new SWIGTYPE_p_SimpleTransition(LumaSWIGWrapperPINVOKE.ProjectInternal_CreateTransitionWithString(swigCPtr, name, durationPerMedia), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String-based counterparts of FromJSON. Each overload calls its own native entry point and
  /// returns an owned project.
  /// </summary>
  public static ProjectInternal FromJSONWithString(string filecontents, string relativePath, bool forceOfflineSources) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONWithString__SWIG_0(filecontents, relativePath, forceOfflineSources), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONWithString(string filecontents, string relativePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONWithString__SWIG_1(filecontents, relativePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONWithString(string filecontents) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONWithString__SWIG_2(filecontents), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// String-based counterparts of FromJSONFile, built and owned the same way.
  /// </summary>
  public static ProjectInternal FromJSONFileWithString(string jsonFilePath, string relativePath, bool forceOfflineSources) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFileWithString__SWIG_0(jsonFilePath, relativePath, forceOfflineSources), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONFileWithString(string jsonFilePath, string relativePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFileWithString__SWIG_1(jsonFilePath, relativePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static ProjectInternal FromJSONFileWithString(string jsonFilePath) {
    ProjectInternal ret = new ProjectInternal(LumaSWIGWrapperPINVOKE.ProjectInternal_FromJSONFileWithString__SWIG_2(jsonFilePath), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the media found by the native search for the given key. An empty vector means none
  /// matched.
  /// </summary>
  public MediaVector FindMediaWithMetaDataAttributeKey(string metaDataAttributeKey) {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.ProjectInternal_FindMediaWithMetaDataAttributeKey(swigCPtr, metaDataAttributeKey), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Adds a session id to the key search. Both strings are forwarded as they are.
  /// </summary>
  public MediaVector FindMediaWithStringMetaDataAttributeKey(string metaDataAttributeKey, string sessionID) {
    MediaVector ret = new MediaVector(LumaSWIGWrapperPINVOKE.ProjectInternal_FindMediaWithStringMetaDataAttributeKey(swigCPtr, metaDataAttributeKey, sessionID), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reads the value for one key from the project's native metadata. What comes back for a missing
  /// key is decided natively.
  /// </summary>
  public string MetaDataValue(string key) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_MetaDataValue(swigCPtr, key);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes the key and value pair on the native side.
  /// </summary>
  public void SetMetaDataValue(string key, string value) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetMetaDataValue(swigCPtr, key, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Removes one metadata key through its own native entry point.
  /// </summary>
  public void RemoveMetaData(string key) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_RemoveMetaData(swigCPtr, key);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A single native call with no arguments and no result.
  /// </summary>
  public void UnloadUnusedSources() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_UnloadUnusedSources(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Static, so it needs no project instance. Its result can be passed as the version argument of
  /// ToJSON.
  /// </summary>
  public static string DefaultProjectVersion() {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_DefaultProjectVersion();
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Writes the project to outputFilePath. The one-argument overload calls a separate entry point
  /// without a relative path.
  /// </summary>
  public void Save(string outputFilePath, string relativePath) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_Save__SWIG_0(swigCPtr, outputFilePath, relativePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Save(string outputFilePath) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_Save__SWIG_1(swigCPtr, outputFilePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Saves through a separate native entry point from Save, with the same pair of overloads.
  /// </summary>
  public void SaveBackwardCompatibleProject(string outputFilePath, string relativePath) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SaveBackwardCompatibleProject__SWIG_0(swigCPtr, outputFilePath, relativePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SaveBackwardCompatibleProject(string outputFilePath) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SaveBackwardCompatibleProject__SWIG_1(swigCPtr, outputFilePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns the serialized project as a string. The overload without an argument calls its own
  /// native entry point.
  /// </summary>
  public string ToBackwardCompatibleJSON(string relativePath) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToBackwardCompatibleJSON__SWIG_0(swigCPtr, relativePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string ToBackwardCompatibleJSON() {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToBackwardCompatibleJSON__SWIG_1(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each overload calls a distinct native entry point, so the C# side sets no default for
  /// relativePath or version.
  /// </summary>
  public string ToJSONWithRelativePath(string relativePath, string version) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSONWithRelativePath__SWIG_0(swigCPtr, relativePath, version);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string ToJSONWithRelativePath(string relativePath) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSONWithRelativePath__SWIG_1(swigCPtr, relativePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string ToJSONWithRelativePath() {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSONWithRelativePath__SWIG_2(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Serializes the project to a JSON string. The result is produced natively on every call and is
  /// not cached.
  /// </summary>
  public string ToJSON(string relativePath, string version) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSON__SWIG_0(swigCPtr, relativePath, version);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string ToJSON(string relativePath) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSON__SWIG_1(swigCPtr, relativePath);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string ToJSON() {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_ToJSON__SWIG_2(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Records author name, version and platform either as three strings or as one version-info
  /// object.
  /// </summary>
  public void SetAuthorVersionInfo(string name, string version, string platform) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetAuthorVersionInfo__SWIG_0(swigCPtr, name, version, platform);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetAuthorVersionInfo(SWIGTYPE_p_CSMediaLib__VersionInfo versionInfo) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetAuthorVersionInfo__SWIG_1(swigCPtr, SWIGTYPE_p_CSMediaLib__VersionInfo.getCPtr(versionInfo));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Undo and Redo forward straight to the native command history. UndoCount and RedoCount read its
  /// current sizes.
  /// </summary>
  public void Undo() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_Undo(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Redo() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_Redo(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls the native Noop entry point with no arguments and no result.
  /// </summary>
  public void Noop() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_Noop(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls the native combine entry point with no arguments. This side does not check UndoCount
  /// first.
  /// </summary>
  public void CombineLastCommands() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_CombineLastCommands(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Counts are read natively on every call, so they reflect any commands run through
  /// ExecuteCommandsJSONString.
  /// </summary>
  public int UndoCount() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_UndoCount(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int RedoCount() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_RedoCount(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the limit unchanged. Zero and negative values are not filtered on this side.
  /// </summary>
  public void SetUndoLimit(int undoLimit) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_SetUndoLimit(swigCPtr, undoLimit);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Begin and End are separate calls with no state kept in the wrapper. Whether they are paired
  /// correctly is checked, if at all, by the native side.
  /// </summary>
  public void BeginAutoCommandCombining() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_BeginAutoCommandCombining(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the optional name's native pointer. The overload with no argument calls a separate
  /// entry point.
  /// </summary>
  public void EndAutoCommandCombining(SWIGTYPE_p_std__optionalT_std__string_t commandDebugName) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_EndAutoCommandCombining__SWIG_0(swigCPtr, SWIGTYPE_p_std__optionalT_std__string_t.getCPtr(commandDebugName));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void EndAutoCommandCombining() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_EndAutoCommandCombining__SWIG_1(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Calls its own native entry point, separate from Begin and End.
  /// </summary>
  public void ReinitAutoCommandCombining() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_ReinitAutoCommandCombining(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Pairs with GetSourceAtIndex for iteration. Valid indices depend on the native count, which is
  /// read fresh on every call.
  /// </summary>
  public int NumberOfSources() {
    int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_NumberOfSources(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The index is not bounds-checked here.
  /// </summary>
  public string GetSourceAtIndex(int index) {
    string ret = LumaSWIGWrapperPINVOKE.ProjectInternal_GetSourceAtIndex(swigCPtr, index);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the native boolean result of replacing the source path with the destination path.
  /// </summary>
  public bool UpdateSourcePath(string source, string destination) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_UpdateSourcePath(swigCPtr, source, destination);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// All three range operations take a start and a duration as 64-bit values and forward them
  /// without validation.
  /// </summary>
  public void RippleDelete(long start, long duration) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_RippleDelete(swigCPtr, start, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RippleDeleteAndStitch(long start, long duration) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_RippleDeleteAndStitch(swigCPtr, start, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void DeleteRange(long start, long duration) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_DeleteRange(swigCPtr, start, duration);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the media's pointer and returns the native boolean result. A null Media becomes a zero
  /// handle.
  /// </summary>
  public bool SeparateAudioVideo(Media media) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_SeparateAudioVideo(swigCPtr, Media.getCPtr(media));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the track's pointer unchanged to the native upgrade call.
  /// </summary>
  public void UpgradeMediaVolumePointsToTrack(Track simpleTrack) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_UpgradeMediaVolumePointsToTrack(swigCPtr, Track.getCPtr(simpleTrack));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Enable takes a style string and Disable takes nothing. Neither keeps state in the wrapper.
  /// </summary>
  public void EnableDynamicCaptionsTrack(string captionStyle) {
    LumaSWIGWrapperPINVOKE.ProjectInternal_EnableDynamicCaptionsTrack(swigCPtr, captionStyle);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void DisableDynamicCaptionsTrack() {
    LumaSWIGWrapperPINVOKE.ProjectInternal_DisableDynamicCaptionsTrack(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Asks the native project whether the file can be loaded and returns the boolean result without
  /// loading anything on this side.
  /// </summary>
  public bool CanLoadSource(string filename) {
    bool ret = LumaSWIGWrapperPINVOKE.ProjectInternal_CanLoadSource(swigCPtr, filename);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Property form with its own native get and set entry points. It may not be assumed to match
  /// GetCanvasWidth.
  /// </summary>
  public double CanvasWidth {
    set {
      LumaSWIGWrapperPINVOKE.ProjectInternal_CanvasWidth_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = LumaSWIGWrapperPINVOKE.ProjectInternal_CanvasWidth_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Property form of the canvas height, with its own native get and set entry points.
  /// </summary>
  public double CanvasHeight {
    set {
      LumaSWIGWrapperPINVOKE.ProjectInternal_CanvasHeight_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      double ret = LumaSWIGWrapperPINVOKE.ProjectInternal_CanvasHeight_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Read-only property that calls a separate entry point from GetDuration.
  /// </summary>
  public long Duration {
    get {
      long ret = LumaSWIGWrapperPINVOKE.ProjectInternal_Duration_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Read-only property that calls a separate entry point from GetEditFPS.
  /// </summary>
  public int EditFPS {
    get {
      int ret = LumaSWIGWrapperPINVOKE.ProjectInternal_EditFPS_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}
