/*
 * Holds a native pointer without owning it, so nothing here ever frees it. getCPtr turns a null
 * holder into a zero handle for native calls.
 */
namespace ObsaDex.Luma {
    using System;
    using System.Runtime.InteropServices;

public class SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives subclasses a holder with a zero handle.
  /// </summary>
  protected SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_boost__shared_ptrT_LeftParameterT_std__string_t_const_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
}
