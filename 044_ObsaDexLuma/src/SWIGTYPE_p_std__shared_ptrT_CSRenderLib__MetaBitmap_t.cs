/*
 * Holds an opaque pointer to a native shared pointer so it can be passed back into native calls.
 * No member here frees that pointer.
 */
namespace ObsaDex.Luma {
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t {
  private HandleRef swigCPtr;

  /// <summary>
  /// The second argument is ignored, and the wrapper never owns the pointer.
  /// </summary>
  internal SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__shared_ptrT_CSRenderLib__MetaBitmap_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
