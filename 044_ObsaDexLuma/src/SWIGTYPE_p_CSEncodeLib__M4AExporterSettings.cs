/*
 * Holds an opaque native pointer inside a HandleRef for native calls, and getCPtr maps a null
 * wrapper to a zero handle.
 */
using System;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma {

public class SWIGTYPE_p_CSEncodeLib__M4AExporterSettings {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_CSEncodeLib__M4AExporterSettings(IntPtr cPtr, bool futureUse) {
    // Tying the handle to this keeps the wrapper alive during native calls.
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_CSEncodeLib__M4AExporterSettings() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_CSEncodeLib__M4AExporterSettings obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
