/*
 * Wraps a native media object in a managed class. Every public member passes the stored handle to
 * a LumaSWIGWrapperPINVOKE entry point, then throws any exception the native call left pending.
 * This class keeps the handle in its own pointer type. The base SimpleObject receives the form
 * converted by Media_SWIGUpcast, and the inherited swigCMemOwn flag decides whether Dispose
 * deletes the native object. Each method that returns an object wraps the returned pointer in a
 * new wrapper built with true as its second argument. swigRelease hands the native object to
 * another owner by clearing that flag before disposing.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma;

/// <summary>
/// Media reads and writes swigCMemOwn, which it inherits from SimpleObject. Ownership state is
/// therefore shared between this level and the base, while each level keeps its own handle to the
/// native object.
/// </summary>
public class Media : SimpleObject {
  /// <summary>
  /// This handle is in Media's own pointer type; the base holds the upcast form. HandleRef keeps
  /// this wrapper reachable for the length of each native call. Dispose replaces it with a zero
  /// handle, and any later member call then passes a null pointer to native code.
  /// </summary>
  private HandleRef swigCPtr;

  /// <summary>
  /// The base constructor gets the pointer converted by Media_SWIGUpcast, while the body stores the
  /// unconverted cPtr for Media-specific calls. With cMemoryOwn true, Dispose will call
  /// delete_Media. With false, the native object is left to whoever owns it.
  /// </summary>
  internal Media(IntPtr cPtr, bool cMemoryOwn) : base(LumaSWIGWrapperPINVOKE.Media_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Used wherever a Media must be passed to native code. A null Media becomes a zero handle
  /// instead of throwing NullReferenceException, and native code decides what a null pointer means.
  /// </summary>
  internal static HandleRef getCPtr(Media obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Moves ownership of the native object out of this wrapper. It returns the handle and leaves the
  /// wrapper disposed but the native object alive. A null argument yields a zero handle and changes
  /// nothing.
  /// </summary>
  internal static HandleRef swigRelease(Media obj) {
    if (obj != null) {
      // Only an owning wrapper can give up ownership. A wrapper built with cMemoryOwn false, or
      // one already released or disposed, has the flag false and throws here, so the native object
      // never gets two owners.
      if (!obj.swigCMemOwn)
        throw new global::System.ApplicationException("Cannot release ownership as memory is not owned");
      // The handle is copied before Dispose runs, because Dispose replaces swigCPtr with a zero
      // handle and the pointer would otherwise be lost.
      global::System.Runtime.InteropServices.HandleRef ptr = obj.swigCPtr;
      // The flag must be cleared before Dispose. Otherwise Dispose would call delete_Media and the
      // caller would receive a pointer to a deleted object.
      obj.swigCMemOwn = false;
      obj.Dispose();
      return ptr;
    } else {
      return new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero);
    }
  }

  /// <summary>
  /// The lock on the instance serialises Dispose calls on the same wrapper, so two threads cannot
  /// both reach delete_Media for one pointer. Repeated calls are harmless: later ones find a zero
  /// handle.
  /// </summary>
  protected override void Dispose(bool disposing) {
    lock(this) {
      // A zero handle means the wrapper was already disposed or released. Only the base cleanup
      // then runs.
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The flag is cleared before the delete, so no later path through this wrapper or the
          // base treats the object as still owned.
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_Media(swigCPtr);
        }
        // The handle is zeroed even when the wrapper did not own the object, so a non-owning
        // wrapper also stops referring to native memory after Dispose.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Base cleanup runs last, inside the same lock. When this level deleted the object, the
      // shared swigCMemOwn is already false by then.
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Creates a new native object through new_Media__SWIG_0 and makes this wrapper its owner, so
  /// Dispose deletes it.
  /// </summary>
  public Media() : this(LumaSWIGWrapperPINVOKE.new_Media__SWIG_0(), true) {
    // Native failures do not unwind into managed code. They are recorded as a pending exception,
    // and every member of this class checks for one right after its native call and throws it as a
    // C# exception.
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Builds the native object from two shared-pointer wrappers, each converted through its own
  /// getCPtr. A null argument arrives natively as a zero pointer. The result is owned by this
  /// wrapper.
  /// </summary>
  public Media(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t media, SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t commandExecutor) : this(LumaSWIGWrapperPINVOKE.new_Media__SWIG_1(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t.getCPtr(media), SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t.getCPtr(commandExecutor)), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Overrides the base check with the Media entry point and passes this class's handle rather than
  /// the base's upcast one. After Dispose it passes a zero handle, and native code decides the
  /// answer.
  /// </summary>
  public override bool IsValid() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_IsValid(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// GetName and SetName are a pair of separate native calls. The string is marshalled by the
  /// interop layer in each direction.
  /// </summary>
  public string GetName() {
    string ret = LumaSWIGWrapperPINVOKE.Media_GetName(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetName(string value) {
    LumaSWIGWrapperPINVOKE.Media_SetName(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Only a getter exists for the filename; this class offers no way to change it.
  /// </summary>
  public string GetFilename() {
    string ret = LumaSWIGWrapperPINVOKE.Media_GetFilename(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetTrackNumber() {
    int ret = LumaSWIGWrapperPINVOKE.Media_GetTrackNumber(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Each call wraps a newly returned pointer in a new wrapper. Two calls give two distinct managed
  /// objects, so compare range contents, not references.
  /// </summary>
  public SWIGTYPE_p_RangeT_long_long_t TimeRange() {
    SWIGTYPE_p_RangeT_long_long_t ret = new SWIGTYPE_p_RangeT_long_long_t(LumaSWIGWrapperPINVOKE.Media_TimeRange(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// MediaRange comes from its own entry point, separate from TimeRange. This code does not relate
  /// the two ranges to each other.
  /// </summary>
  public SWIGTYPE_p_RangeT_long_long_t MediaRange() {
    SWIGTYPE_p_RangeT_long_long_t ret = new SWIGTYPE_p_RangeT_long_long_t(LumaSWIGWrapperPINVOKE.Media_MediaRange(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The start time travels as a long in both directions, with no managed conversion or range
  /// check.
  /// </summary>
  public long GetStartTime() {
    long ret = LumaSWIGWrapperPINVOKE.Media_GetStartTime(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetStartTime(long value) {
    LumaSWIGWrapperPINVOKE.Media_SetStartTime(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// GetDuration and SetDuration use Media_GetDuration and Media_SetDuration. The Duration property
  /// near the end of the class uses different entry points, Media_Duration_get and
  /// Media_Duration_set.
  /// </summary>
  public long GetDuration() {
    long ret = LumaSWIGWrapperPINVOKE.Media_GetDuration(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The value is passed as given; zero, negative or huge values reach native code unchecked.
  /// </summary>
  public void SetDuration(long value) {
    LumaSWIGWrapperPINVOKE.Media_SetDuration(swigCPtr, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes globalTime to native code and returns its long result unchanged; the conversion itself
  /// happens natively.
  /// </summary>
  public long FromGlobalToParametricCSTime(long globalTime) {
    long ret = LumaSWIGWrapperPINVOKE.Media_FromGlobalToParametricCSTime(swigCPtr, globalTime);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The result is a separate owning Media wrapper. Disposing it calls delete_Media on the clone's
  /// pointer and leaves this wrapper's handle untouched.
  /// </summary>
  public Media Clone() {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.Media_Clone(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Width and height each have two getters: these methods and the Width and Height properties.
  /// They use different entry points.
  /// </summary>
  public int GetWidth() {
    int ret = LumaSWIGWrapperPINVOKE.Media_GetWidth(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public int GetHeight() {
    int ret = LumaSWIGWrapperPINVOKE.Media_GetHeight(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Both dimensions go to native code in one call; no managed validation is applied to zero or
  /// negative sizes.
  /// </summary>
  public void SetSize(int width, int height) {
    LumaSWIGWrapperPINVOKE.Media_SetSize(swigCPtr, width, height);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a fresh Color wrapper on each call, built around the pointer the native call returned.
  /// </summary>
  public SWIGTYPE_p_Color GetColorLabel() {
    SWIGTYPE_p_Color ret = new SWIGTYPE_p_Color(LumaSWIGWrapperPINVOKE.Media_GetColorLabel(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The colour goes through SWIGTYPE_p_Color.getCPtr, so a null colour arrives as a zero pointer.
  /// </summary>
  public void SetColorLabel(SWIGTYPE_p_Color color) {
    LumaSWIGWrapperPINVOKE.Media_SetColorLabel(swigCPtr, SWIGTYPE_p_Color.getCPtr(color));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes the range as a wrapper, converted by getCPtr. AddVisualAnimationStartEnd below takes the
  /// two bounds as plain longs instead. Both wrap the returned animation pointer in a new wrapper.
  /// </summary>
  public SWIGTYPE_p_SimpleAnimation AddVisualAnimation(SWIGTYPE_p_RangeT_long_long_t parametricRange) {
    SWIGTYPE_p_SimpleAnimation ret = new SWIGTYPE_p_SimpleAnimation(LumaSWIGWrapperPINVOKE.Media_AddVisualAnimation(swigCPtr, SWIGTYPE_p_RangeT_long_long_t.getCPtr(parametricRange)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// start and end are passed unchanged; the ordering of start before end is not checked on the
  /// managed side.
  /// </summary>
  public SWIGTYPE_p_SimpleAnimation AddVisualAnimationStartEnd(long start, long end) {
    SWIGTYPE_p_SimpleAnimation ret = new SWIGTYPE_p_SimpleAnimation(LumaSWIGWrapperPINVOKE.Media_AddVisualAnimationStartEnd(swigCPtr, start, end), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Makes only the native call. The managed handle and the ownership flag stay as they were, so
  /// Dispose later still deletes the object if this wrapper owns it.
  /// </summary>
  public void RemoveFromTrack() {
    LumaSWIGWrapperPINVOKE.Media_RemoveFromTrack(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes frame and duration unchanged and wraps the returned pointer as a new owning Media,
  /// distinct from this one.
  /// </summary>
  public Media CreateExtendedFrame(long frame, long duration) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.Media_CreateExtendedFrame(swigCPtr, frame, duration), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned piece is its own owning Media wrapper. This wrapper keeps its handle, so after a
  /// split both objects need disposing.
  /// </summary>
  public Media SplitAtTime(long parametricTime) {
    Media ret = new Media(LumaSWIGWrapperPINVOKE.Media_SplitAtTime(swigCPtr, parametricTime), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// TrimStart and TrimEnd pass the offset unchanged; any limit on it is enforced natively, if at
  /// all.
  /// </summary>
  public void TrimStart(long offset) {
    LumaSWIGWrapperPINVOKE.Media_TrimStart(swigCPtr, offset);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void TrimEnd(long offset) {
    LumaSWIGWrapperPINVOKE.Media_TrimEnd(swigCPtr, offset);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The scalar reaches native code unvalidated, including zero or negative values.
  /// TimeStretchScalar reads the current scalar back through a separate entry point.
  /// </summary>
  public void Stretch(double requestedScalar) {
    LumaSWIGWrapperPINVOKE.Media_Stretch(swigCPtr, requestedScalar);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public double TimeStretchScalar() {
    double ret = LumaSWIGWrapperPINVOKE.Media_TimeStretchScalar(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Sets both scale factors in one call. XScale and YScale below return parameter wrappers from
  /// separate entry points.
  /// </summary>
  public void SetScale(double xScale, double yScale) {
    LumaSWIGWrapperPINVOKE.Media_SetScale(swigCPtr, xScale, yScale);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each accessor from here through CursorOpacity calls its own entry point and returns a new
  /// AnimationDoubleParameter built with true. Repeated calls therefore give distinct managed
  /// objects.
  /// </summary>
  public AnimationDoubleParameter XPosition() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_XPosition(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter YPosition() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_YPosition(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter ZPosition() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_ZPosition(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter XScale() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_XScale(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter YScale() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_YScale(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter ZScale() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_ZScale(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter XRotation() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_XRotation(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter YRotation() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_YRotation(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter ZRotation() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_ZRotation(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter SkewX() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_SkewX(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter SkewY() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_SkewY(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter SkewZ() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_SkewZ(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The four crop accessors follow the same pattern, one entry point per edge.
  /// </summary>
  public AnimationDoubleParameter CropLeft() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_CropLeft(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter CropTop() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_CropTop(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter CropRight() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_CropRight(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter CropBottom() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_CropBottom(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Opacity and CursorOpacity come from two separate entry points.
  /// </summary>
  public AnimationDoubleParameter Opacity() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_Opacity(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public AnimationDoubleParameter CursorOpacity() {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_CursorOpacity(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Looks the parameter up by the given name. What an unknown name returns is decided natively,
  /// and the result is still wrapped in a new object.
  /// </summary>
  public AnimationDoubleParameter DoubleParam(string paramName) {
    AnimationDoubleParameter ret = new AnimationDoubleParameter(LumaSWIGWrapperPINVOKE.Media_DoubleParam(swigCPtr, paramName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// PointParam, StringParam, IntParam and RectParam each look up by name through their own entry
  /// point and return a different wrapper type for each kind of value.
  /// </summary>
  public SWIGTYPE_p_SimplePointParameter PointParam(string paramName) {
    SWIGTYPE_p_SimplePointParameter ret = new SWIGTYPE_p_SimplePointParameter(LumaSWIGWrapperPINVOKE.Media_PointParam(swigCPtr, paramName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleStringParameter StringParam(string paramName) {
    SWIGTYPE_p_SimpleStringParameter ret = new SWIGTYPE_p_SimpleStringParameter(LumaSWIGWrapperPINVOKE.Media_StringParam(swigCPtr, paramName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleIntParameter IntParam(string paramName) {
    SWIGTYPE_p_SimpleIntParameter ret = new SWIGTYPE_p_SimpleIntParameter(LumaSWIGWrapperPINVOKE.Media_IntParam(swigCPtr, paramName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleRectParameter RectParam(string paramName) {
    SWIGTYPE_p_SimpleRectParameter ret = new SWIGTYPE_p_SimpleRectParameter(LumaSWIGWrapperPINVOKE.Media_RectParam(swigCPtr, paramName), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Volume returns an interpolating parameter wrapper, not the AnimationDoubleParameter type used
  /// by the transform accessors.
  /// </summary>
  public SWIGTYPE_p_SimpleInterpolatingDoubleParameter Volume() {
    SWIGTYPE_p_SimpleInterpolatingDoubleParameter ret = new SWIGTYPE_p_SimpleInterpolatingDoubleParameter(LumaSWIGWrapperPINVOKE.Media_Volume(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the same wrapper type as StringParam, through its own entry point.
  /// </summary>
  public SWIGTYPE_p_SimpleStringParameter Toc() {
    SWIGTYPE_p_SimpleStringParameter ret = new SWIGTYPE_p_SimpleStringParameter(LumaSWIGWrapperPINVOKE.Media_Toc(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A separate boolean query. SourceTranscription below does not consult it in this code, so any
  /// required order is enforced natively, if at all.
  /// </summary>
  public bool HasTranscriptionParam() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_HasTranscriptionParam(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public SWIGTYPE_p_SimpleStringParameter SourceTranscription() {
    SWIGTYPE_p_SimpleStringParameter ret = new SWIGTYPE_p_SimpleStringParameter(LumaSWIGWrapperPINVOKE.Media_SourceTranscription(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the effect list as a wrapped vector. GetNumberOfEffects reads the count through a
  /// separate call, not from this vector.
  /// </summary>
  public SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t Effects() {
    SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t ret = new SWIGTYPE_p_std__vectorT_CSMediaLib__SimpleEffect_t(LumaSWIGWrapperPINVOKE.Media_Effects(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Wrapped as a new owning Effect, as are all Effect results in this class.
  /// </summary>
  public Effect SourceEffect() {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.Media_SourceEffect(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumberOfEffects() {
    uint ret = LumaSWIGWrapperPINVOKE.Media_GetNumberOfEffects(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The returned pointer is always wrapped, so this method never returns a null C# reference even
  /// when no effect matches. Whether a match was found must be judged from the Effect itself.
  /// </summary>
  public Effect FirstEffectWithName(string name) {
    Effect ret = new Effect(LumaSWIGWrapperPINVOKE.Media_FirstEffectWithName(swigCPtr, name), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// VisualAnimations returns a wrapped vector, and GetNumberOfVisualAnimations counts through its
  /// own entry point.
  /// </summary>
  public SWIGTYPE_p_std__vectorT_SimpleAnimation_t VisualAnimations() {
    SWIGTYPE_p_std__vectorT_SimpleAnimation_t ret = new SWIGTYPE_p_std__vectorT_SimpleAnimation_t(LumaSWIGWrapperPINVOKE.Media_VisualAnimations(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public uint GetNumberOfVisualAnimations() {
    uint ret = LumaSWIGWrapperPINVOKE.Media_GetNumberOfVisualAnimations(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The media-kind predicates from here to IsPlaceholder each query a separate entry point. This
  /// code does not derive any of them from another.
  /// </summary>
  public bool IsVisualMedia() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_IsVisualMedia(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsAudioMedia() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_IsAudioMedia(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsImageMedia() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_IsImageMedia(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasVisual() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_HasVisual(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasAudio() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_HasAudio(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool IsPlaceholder() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_IsPlaceholder(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Makes only the native call. HasAudio is a separate query, and this method does not check it
  /// first.
  /// </summary>
  public void RemoveAudio() {
    LumaSWIGWrapperPINVOKE.Media_RemoveAudio(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Gain is read and written as a double, with no managed clamping.
  /// </summary>
  public double GetGain() {
    double ret = LumaSWIGWrapperPINVOKE.Media_GetGain(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetGain(double gain) {
    LumaSWIGWrapperPINVOKE.Media_SetGain(swigCPtr, gain);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// GetMixToMono and SetMixToMono form a boolean getter and setter pair, each through its own
  /// entry point.
  /// </summary>
  public bool GetMixToMono() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_GetMixToMono(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetMixToMono(bool enabled) {
    LumaSWIGWrapperPINVOKE.Media_SetMixToMono(swigCPtr, enabled);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The loudness-normalization flag follows the same getter and setter pattern.
  /// </summary>
  public bool LoudnessNormalizationEnabled() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_LoudnessNormalizationEnabled(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetLoudnessNormalizationEnabled(bool enabled) {
    LumaSWIGWrapperPINVOKE.Media_SetLoudnessNormalizationEnabled(swigCPtr, enabled);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The effect goes through Effect.getCPtr, so null becomes a zero pointer. The managed Effect
  /// keeps its own ownership flag, and this call does not change it.
  /// </summary>
  public void AddEffect(Effect effect) {
    LumaSWIGWrapperPINVOKE.Media_AddEffect(swigCPtr, Effect.getCPtr(effect));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Uses the same handle convention as AddEffect. RemoveAllEffects below takes no argument.
  /// </summary>
  public void RemoveEffect(Effect effect) {
    LumaSWIGWrapperPINVOKE.Media_RemoveEffect(swigCPtr, Effect.getCPtr(effect));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void RemoveAllEffects() {
    LumaSWIGWrapperPINVOKE.Media_RemoveAllEffects(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The behavior effect goes through its wrapper's getCPtr; null arrives as a zero pointer.
  /// </summary>
  public void AddBehaviorEffect(SWIGTYPE_p_SimpleBehaviorEffect effect) {
    LumaSWIGWrapperPINVOKE.Media_AddBehaviorEffect(swigCPtr, SWIGTYPE_p_SimpleBehaviorEffect.getCPtr(effect));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The Add and Set transition methods for each side reach distinct entry points. The difference
  /// between them is defined natively, not here.
  /// </summary>
  public void AddLeftTransition(SWIGTYPE_p_SimpleTransition transition) {
    LumaSWIGWrapperPINVOKE.Media_AddLeftTransition(swigCPtr, SWIGTYPE_p_SimpleTransition.getCPtr(transition));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void AddRightTransition(SWIGTYPE_p_SimpleTransition transition) {
    LumaSWIGWrapperPINVOKE.Media_AddRightTransition(swigCPtr, SWIGTYPE_p_SimpleTransition.getCPtr(transition));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Each call wraps the returned pointer in a new wrapper, even when HasLeftTransition would
  /// report false.
  /// </summary>
  public SWIGTYPE_p_SimpleTransition LeftTransition() {
    SWIGTYPE_p_SimpleTransition ret = new SWIGTYPE_p_SimpleTransition(LumaSWIGWrapperPINVOKE.Media_LeftTransition(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same pattern as LeftTransition, for the right side; check HasRightTransition to learn whether
  /// one is present.
  /// </summary>
  public SWIGTYPE_p_SimpleTransition RightTransition() {
    SWIGTYPE_p_SimpleTransition ret = new SWIGTYPE_p_SimpleTransition(LumaSWIGWrapperPINVOKE.Media_RightTransition(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasLeftTransition() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_HasLeftTransition(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool HasRightTransition() {
    bool ret = LumaSWIGWrapperPINVOKE.Media_HasRightTransition(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the transition through getCPtr; a null transition is sent as a zero pointer.
  /// </summary>
  public void SetLeftTransition(SWIGTYPE_p_SimpleTransition transition) {
    LumaSWIGWrapperPINVOKE.Media_SetLeftTransition(swigCPtr, SWIGTYPE_p_SimpleTransition.getCPtr(transition));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void SetRightTransition(SWIGTYPE_p_SimpleTransition transition) {
    LumaSWIGWrapperPINVOKE.Media_SetRightTransition(swigCPtr, SWIGTYPE_p_SimpleTransition.getCPtr(transition));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Passes the new length and the modification name as given. There is no right-edge counterpart
  /// in this class.
  /// </summary>
  public void SetLeftEdgeModificationLength(long newLength, string modName) {
    LumaSWIGWrapperPINVOKE.Media_SetLeftEdgeModificationLength(swigCPtr, newLength, modName);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns a new wrapper around a shared-pointer object of the same type the two-argument
  /// constructor accepts.
  /// </summary>
  public SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t CommandExecutor() {
    SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t ret = new SWIGTYPE_p_std__shared_ptrT_CSMediaLib__CommandExecutor_t(LumaSWIGWrapperPINVOKE.Media_CommandExecutor(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The input point goes through getCPtr and is not changed on the managed side. The transformed
  /// point comes back as a new wrapper.
  /// </summary>
  public SWIGTYPE_p_TSCTypes__Point3d TransformPointAtTime(long time, SWIGTYPE_p_TSCTypes__Point3d p) {
    SWIGTYPE_p_TSCTypes__Point3d ret = new SWIGTYPE_p_TSCTypes__Point3d(LumaSWIGWrapperPINVOKE.Media_TransformPointAtTime(swigCPtr, time, SWIGTYPE_p_TSCTypes__Point3d.getCPtr(p)), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Integer metadata is keyed by string. What GetMetaDataInt returns for a key that was never set
  /// is decided natively.
  /// </summary>
  public void SetMetaDataInt(string key, int value) {
    LumaSWIGWrapperPINVOKE.Media_SetMetaDataInt(swigCPtr, key, value);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public int GetMetaDataInt(string key) {
    int ret = LumaSWIGWrapperPINVOKE.Media_GetMetaDataInt(swigCPtr, key);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns the media type as a wrapper around a native value rather than a C# enum.
  /// </summary>
  public SWIGTYPE_p_SimpleMediaType Type() {
    SWIGTYPE_p_SimpleMediaType ret = new SWIGTYPE_p_SimpleMediaType(LumaSWIGWrapperPINVOKE.Media_Type(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// SceneMediaRole and SetSceneMediaRole exchange the role as a wrapper; the setter converts it
  /// through getCPtr.
  /// </summary>
  public SWIGTYPE_p_RevSceneMediaRole SceneMediaRole() {
    SWIGTYPE_p_RevSceneMediaRole ret = new SWIGTYPE_p_RevSceneMediaRole(LumaSWIGWrapperPINVOKE.Media_SceneMediaRole(swigCPtr), true);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void SetSceneMediaRole(SWIGTYPE_p_RevSceneMediaRole role) {
    LumaSWIGWrapperPINVOKE.Media_SetSceneMediaRole(swigCPtr, SWIGTYPE_p_RevSceneMediaRole.getCPtr(role));
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Takes no arguments; only the stored handle is passed.
  /// </summary>
  public void AddAudiateLinkedSessionMetadata() {
    LumaSWIGWrapperPINVOKE.Media_AddAudiateLinkedSessionMetadata(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A read-write property backed by Media_Duration_get and Media_Duration_set, entry points
  /// distinct from GetDuration and SetDuration. Its setter and getter both check for a pending
  /// native exception.
  /// </summary>
  public long Duration {
    set {
      LumaSWIGWrapperPINVOKE.Media_Duration_set(swigCPtr, value);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      long ret = LumaSWIGWrapperPINVOKE.Media_Duration_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Read-only. Size changes go through SetSize, and GetWidth reads through a different entry
  /// point.
  /// </summary>
  public int Width {
    get {
      int ret = LumaSWIGWrapperPINVOKE.Media_Width_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// Read-only like Width; GetHeight is the separate method form.
  /// </summary>
  public int Height {
    get {
      int ret = LumaSWIGWrapperPINVOKE.Media_Height_get(swigCPtr);
      if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }
}
