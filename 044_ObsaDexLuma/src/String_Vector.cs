/*
 * Managed wrapper over a native string list that it creates and owns. Strings enter only through
 * Add, one native call each, and the list is freed once on Dispose or finalization.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// A native list of strings.
/// </summary>
public class String_Vector : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal String_Vector(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(String_Vector obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~String_Vector() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LumaSWIGWrapperPINVOKE.delete_String_Vector(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// this() has already created the native list before the null check, so a null argument throws
  /// and leaves an owned list for the finalizer. For {"a","b"}, Add runs twice in enumeration
  /// order, and an error in one Add stops the loop with the earlier strings already added.
  /// </summary>
  public String_Vector(IEnumerable<string> c) : this() {
    if (c == null)
      throw new ArgumentNullException(nameof(c));
    foreach (string element in c) {
      Add(element);
    }
  }

  public String_Vector() : this(LumaSWIGWrapperPINVOKE.new_String_Vector(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

  public void Add(string x) {
    LumaSWIGWrapperPINVOKE.String_Vector_Add(swigCPtr, x);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
