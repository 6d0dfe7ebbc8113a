/*
 * Wraps raw native addresses for twenty-eight opaque types in small managed classes that only
 * carry each address across interop calls. Every class has the same shape. An internal constructor
 * stores a given IntPtr in a HandleRef tied to the new wrapper. A protected constructor gives
 * derived classes a zero address. The static getCPtr and swigRelease turn a wrapper, or null, back
 * into a HandleRef for native calls. No wrapper reads, writes or frees the memory behind its
 * address, and the classes share no state: each instance holds only its own handle, set once in a
 * constructor.
 */
using System;
using System.Runtime.InteropServices;
namespace ObsaDex.Luma {
/// <summary>
/// Holds one native address and hands it back as a HandleRef; with no finalizer or Dispose, nothing
/// in the class ever releases what the address points to.
/// </summary>
public class SWIGTYPE_p_CSMediaLib__MetaDataNames {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSMediaLib__MetaDataNames(global::System.IntPtr cPtr, bool futureUse) {
    // Passing this as the HandleRef wrapper keeps the managed object reachable until a native call
    // that receives the handle returns, so the wrapper cannot be collected mid-call; any IntPtr,
    // zero included, is accepted without a check.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSMediaLib__MetaDataNames() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSMediaLib__MetaDataNames obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSMediaLib__MetaDataNames obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
/// <summary>
/// A distinct type from SWIGTYPE_p_RangeT_long_long_t further down even though both have the same
/// layout; neither class's getCPtr accepts the other, so the compiler keeps the two kinds of
/// address apart.
/// </summary>
public class SWIGTYPE_p_CSMediaLib__RangeT_long_long_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSMediaLib__RangeT_long_long_t(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSMediaLib__RangeT_long_long_t() {
    // Gives a derived class an instance with a null wrapper and a zero address, which getCPtr then
    // reports with exactly the same handle it returns for a null argument.
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSMediaLib__RangeT_long_long_t obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSMediaLib__RangeT_long_long_t obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_CSMediaLib__SimpleCallout {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSMediaLib__SimpleCallout(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSMediaLib__SimpleCallout() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// For an instance built from address 0x1000 this returns a HandleRef with Handle 0x1000 and
  /// Wrapper set to that instance; for null it returns Handle zero and Wrapper null, so a native
  /// call gets a null pointer instead of managed code throwing.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_CSMediaLib__SimpleCallout obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSMediaLib__SimpleCallout obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_CSMediaLib__VersionInfo {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSMediaLib__VersionInfo(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSMediaLib__VersionInfo() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSMediaLib__VersionInfo obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns the stored handle just as getCPtr does; the field is left untouched, so a later
  /// getCPtr on the same object still yields the same address.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_CSMediaLib__VersionInfo obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_CSRenderLib__ClientResourcePaths {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSRenderLib__ClientResourcePaths(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Because swigCPtr is private, a derived class cannot set the address itself; outside this
  /// assembly, where the internal constructor is hidden, this zero-address constructor is the only
  /// one it can chain to.
  /// </summary>
  protected SWIGTYPE_p_CSRenderLib__ClientResourcePaths() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSRenderLib__ClientResourcePaths obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSRenderLib__ClientResourcePaths obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_CSRenderLib__RenderOptions {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSRenderLib__RenderOptions(global::System.IntPtr cPtr, bool futureUse) {
    // The handle is built once here and never reassigned anywhere in the class, so an instance's
    // address stays fixed for the object's whole lifetime.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSRenderLib__RenderOptions() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSRenderLib__RenderOptions obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSRenderLib__RenderOptions obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_CSTimeRange {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSTimeRange(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSTimeRange() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// HandleRef is a struct, so the caller receives a copy; copying it duplicates only the address
  /// and the wrapper reference, never the native data behind them.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_CSTimeRange obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_CSTimeRange obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
/// <summary>
/// Nothing here reads or writes the value at the stored address; the class only keeps the address
/// and returns it.
/// </summary>
public class SWIGTYPE_p_float {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_float(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_float() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// The null test looks only at obj; an instance whose stored address is zero passes through and
  /// returns that zero handle with the instance itself as wrapper.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_float obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_float obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_f_int__void {
  private HandleRef swigCPtr;

  /// <summary>
  /// Two wrappers made from the same address are separate objects; the class overrides neither
  /// Equals nor GetHashCode, so comparing two of them tests reference identity, not the address.
  /// </summary>
  internal SWIGTYPE_p_f_int__void(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_f_int__void() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_f_int__void obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Unlike getCPtr's name suggests by contrast, this returns the very same handle, and the object
  /// keeps its address afterwards, so calling it twice gives the same result both times.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_f_int__void obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_IPreview__CurrentTimePrecision {
  private HandleRef swigCPtr;

  /// <summary>
  /// Only code in this assembly can reach this constructor, so only that code can create a wrapper
  /// carrying a real address.
  /// </summary>
  internal SWIGTYPE_p_IPreview__CurrentTimePrecision(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_IPreview__CurrentTimePrecision() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_IPreview__CurrentTimePrecision obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_IPreview__CurrentTimePrecision obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
/// <summary>
/// Same layout as SWIGTYPE_p_CSMediaLib__RangeT_long_long_t above, yet a separate type; code
/// holding one cannot pass it where the other is expected without building a new wrapper from the
/// raw address.
/// </summary>
public class SWIGTYPE_p_RangeT_long_long_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_RangeT_long_long_t(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_RangeT_long_long_t() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// Example: a null argument yields Handle IntPtr.Zero with Wrapper null, while an instance built
  /// from 0x2000 yields Handle 0x2000 with Wrapper pointing back at that instance.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_RangeT_long_long_t obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_RangeT_long_long_t obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_ResizeOption {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_ResizeOption(global::System.IntPtr cPtr, bool futureUse) {
    // The instance becomes the handle's wrapper before the constructor returns, so any HandleRef
    // later handed out by getCPtr already ties the native call's lifetime to this object.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_ResizeOption() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_ResizeOption obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Gives back the stored handle unchanged; nothing is zeroed or freed, so the instance remains
  /// usable with getCPtr afterwards.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_ResizeOption obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_RevSceneMediaRole {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_RevSceneMediaRole(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// An instance made this way has a zero address, so passing it to getCPtr produces the same
  /// handle value as passing null, apart from the wrapper being null in both cases.
  /// </summary>
  protected SWIGTYPE_p_RevSceneMediaRole() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_RevSceneMediaRole obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_RevSceneMediaRole obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleAnimation {
  private HandleRef swigCPtr;

  /// <summary>
  /// The wrapper is tied to this one address; there is no setter, so pointing at a different
  /// address takes a new instance.
  /// </summary>
  internal SWIGTYPE_p_SimpleAnimation(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleAnimation() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// Static rather than an instance method so that a null reference can be turned into a zero
  /// handle without a NullReferenceException.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleAnimation obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleAnimation obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleAudiateTrack {
  private HandleRef swigCPtr;

  /// <summary>
  /// Building two instances from one address is allowed; each keeps itself alive through its own
  /// handle, and neither knows about the other.
  /// </summary>
  internal SWIGTYPE_p_SimpleAudiateTrack(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleAudiateTrack() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleAudiateTrack obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Identical in result to getCPtr for both null and non-null input; only the method name differs.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleAudiateTrack obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleBehaviorEffect {
  private HandleRef swigCPtr;

  /// <summary>
  /// A zero cPtr is stored as is; the instance then behaves like the protected constructor's output
  /// except that its wrapper is this object rather than null.
  /// </summary>
  internal SWIGTYPE_p_SimpleBehaviorEffect(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleBehaviorEffect() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleBehaviorEffect obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Because the stored handle is returned rather than cleared, the same address can be released
  /// this way any number of times without the wrapper noticing.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleBehaviorEffect obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleBoolParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// Accepts the address without inspecting it, so a stale or wrong address is carried just as
  /// faithfully as a valid one.
  /// </summary>
  internal SWIGTYPE_p_SimpleBoolParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleBoolParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// A non-null argument returns the exact handle set in the constructor; no new HandleRef is built
  /// on that path.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleBoolParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleBoolParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleCenterBehavior {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_SimpleCenterBehavior(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The wrapper slot is null here rather than this, so a HandleRef from such an instance does not
  /// keep the instance itself reachable during a native call.
  /// </summary>
  protected SWIGTYPE_p_SimpleCenterBehavior() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleCenterBehavior obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Leaves swigCPtr in place, so getCPtr on the same object afterwards still reports the original
  /// address.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleCenterBehavior obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleColorParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// Only assignment in the class besides the protected constructor; once set, the handle is read
  /// only by the two static methods below.
  /// </summary>
  internal SWIGTYPE_p_SimpleColorParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleColorParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// The returned handle's Wrapper is the instance itself, which is why holding the handle during a
  /// call is enough to keep the instance alive.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleColorParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleColorParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleEdgeBehavior {
  private HandleRef swigCPtr;

  /// <summary>
  /// The new wrapper holds no reference to any other object, so its lifetime depends only on who
  /// holds it and on handles taken from it.
  /// </summary>
  internal SWIGTYPE_p_SimpleEdgeBehavior(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleEdgeBehavior() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleEdgeBehavior obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns without side effects, so calling it in either order with getCPtr gives the same handle
  /// both times.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleEdgeBehavior obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleGroup {
  private HandleRef swigCPtr;

  /// <summary>
  /// Any IntPtr is kept as given, so zero here yields a wrapper that getCPtr reports as a zero
  /// address with this object as wrapper.
  /// </summary>
  internal SWIGTYPE_p_SimpleGroup(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleGroup() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleGroup obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// For null input this returns a fresh zero handle each time; for an instance it returns the
  /// stored one.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleGroup obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleInterpolatingDoubleParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// Each wrapper type has its own constructor signature, so an address meant for one type cannot
  /// reach another through this constructor by mistake at compile time.
  /// </summary>
  internal SWIGTYPE_p_SimpleInterpolatingDoubleParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleInterpolatingDoubleParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleInterpolatingDoubleParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The stored address stays with the object after this call; any later getCPtr on it still
  /// returns that address.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleInterpolatingDoubleParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// This type and SWIGTYPE_p_SimpleInterpolatingDoubleParameter above have the same layout but are
  /// not related by inheritance, so one cannot stand in for the other.
  /// </summary>
  internal SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Same handle as getCPtr would give; the name carries no extra behaviour in this class.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleInterpolatingLRDoubleParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleIntParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// The handle records this object as wrapper so that garbage collection cannot reclaim it while a
  /// native call that was given the handle is running.
  /// </summary>
  internal SWIGTYPE_p_SimpleIntParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleIntParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// Example: getCPtr(null) returns Handle zero and Wrapper null, so a native parameter receives a
  /// null pointer.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleIntParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleIntParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleMediaType {
  private HandleRef swigCPtr;

  /// <summary>
  /// Stores the address once; the class offers no way to read it back except as a HandleRef through
  /// the static methods below.
  /// </summary>
  internal SWIGTYPE_p_SimpleMediaType(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleMediaType() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleMediaType obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Does not clear the stored handle, so the object still carries its address after this returns.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleMediaType obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleMixer {
  private HandleRef swigCPtr;

  /// <summary>
  /// Accepts any address, zero included, and builds the handle immediately so the instance is fully
  /// set up when the constructor returns.
  /// </summary>
  internal SWIGTYPE_p_SimpleMixer(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleMixer() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleMixer obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns the stored handle unchanged, matching getCPtr for both null and non-null input.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleMixer obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimplePointParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// One constructor call per address; to carry a different address a new wrapper must be created,
  /// since nothing else ever changes swigCPtr.
  /// </summary>
  internal SWIGTYPE_p_SimplePointParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimplePointParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_SimplePointParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The address remains in the instance afterwards, so the same object can still be passed through
  /// getCPtr.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimplePointParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}


namespace ObsaDex.Luma {
public class SWIGTYPE_p_SimpleRectParameter {
  private HandleRef swigCPtr;

  /// <summary>
  /// The last wrapper type follows the same rule as all the others above: the address is stored
  /// once and handed out only as a HandleRef.
  /// </summary>
  internal SWIGTYPE_p_SimpleRectParameter(global::System.IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_SimpleRectParameter() {
    swigCPtr = new HandleRef(null, global::System.IntPtr.Zero);
  }

  /// <summary>
  /// Null maps to a zero address with no wrapper; an instance maps to its stored handle, with the
  /// instance as wrapper.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_SimpleRectParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Identical to getCPtr here: the handle comes back as stored and the object keeps it.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_SimpleRectParameter obj) {
    return (obj == null) ? new HandleRef(null, global::System.IntPtr.Zero) : obj.swigCPtr;
  }
}
}
