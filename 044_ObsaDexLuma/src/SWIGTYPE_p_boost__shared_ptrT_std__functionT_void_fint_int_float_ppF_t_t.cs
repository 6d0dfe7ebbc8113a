using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

/// <summary>
/// Opaque handle to a native value that the renderer hands out and takes back; nothing here reads
/// or frees it.
/// </summary>
public class SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_boost__shared_ptrT_std__functionT_void_fint_int_float_ppF_t_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
