namespace ObsaDex.Luma {

using System;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// Source of the access token that the native exporter sends to the content credentials service.
/// A managed class derives from it and overrides GetAccessToken; the constructor connects that
/// override, so native code calls back into it whenever it needs a token.
/// </summary>
public class IC2PAAccessTokenProvider : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IC2PAAccessTokenProvider(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IC2PAAccessTokenProvider obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IC2PAAccessTokenProvider() {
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
          LumaSWIGWrapperPINVOKE.delete_IC2PAAccessTokenProvider(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public virtual string GetAccessToken() {
    string ret = LumaSWIGWrapperPINVOKE.IC2PAAccessTokenProvider_GetAccessToken(swigCPtr);
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public IC2PAAccessTokenProvider() : this(LumaSWIGWrapperPINVOKE.new_IC2PAAccessTokenProvider(), true) {
    if (LumaSWIGWrapperPINVOKE.SWIGPendingException.Pending) throw LumaSWIGWrapperPINVOKE.SWIGPendingException.Retrieve();
    SwigDirectorConnect();
  }

  /// <summary>
  /// Hands native code a callback only for a method that a derived class overrides; calls of the
  /// others stay on the native side.
  /// </summary>
  private void SwigDirectorConnect() {
    if (SwigDerivedClassHasMethod(nameof(GetAccessToken), swigMethodTypes0))
      swigDelegate0 = new SwigDelegateIC2PAAccessTokenProvider_0(SwigDirectorMethodGetAccessToken);
    LumaSWIGWrapperPINVOKE.IC2PAAccessTokenProvider_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    MethodInfo methodInfo = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, methodTypes, null);
    return methodInfo.IsVirtual && methodInfo.DeclaringType.IsSubclassOf(typeof(IC2PAAccessTokenProvider))
      && methodInfo.DeclaringType != methodInfo.GetBaseDefinition().DeclaringType;
  }

  private string SwigDirectorMethodGetAccessToken() {
    return GetAccessToken();
  }

  public delegate string SwigDelegateIC2PAAccessTokenProvider_0();

  // Kept in a field so the delegate lives as long as native code may call it.
  private SwigDelegateIC2PAAccessTokenProvider_0 swigDelegate0;

  private static Type[] swigMethodTypes0 = new Type[] { };
}

}
