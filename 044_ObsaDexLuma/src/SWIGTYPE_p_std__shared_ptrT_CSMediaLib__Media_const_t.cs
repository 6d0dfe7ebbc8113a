/*
 * Holds a native shared-pointer handle without owning it: the bool constructor argument is
 * ignored, no Dispose exists, and getCPtr maps a null wrapper to a zero handle.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t {
  internal HandleRef swigCPtr;

  internal SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__shared_ptrT_CSMediaLib__Media_const_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
