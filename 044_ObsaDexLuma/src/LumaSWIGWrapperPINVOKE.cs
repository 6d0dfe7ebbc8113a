/*
 * Declares every native entry point the Luma proxies call, plus the plumbing that carries errors
 * and strings across the boundary. Initializing this class creates the two helper instances, and
 * their static constructors register managed callbacks with the native library. To report an
 * error, native code calls one of those callbacks, which parks an exception for the current thread
 * in SWIGPendingException. The proxy that made the call rethrows it once the call returns. Proxies
 * hold native objects as HandleRef and get new objects back as raw IntPtr, and the new_ and
 * delete_ exports create and free those objects.
 */
namespace ObsaDex.Luma {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The entry points of the native renderer module that the proxies call. Native code can't throw
/// into managed code: it reports an error through the callbacks registered below, which park it
/// as a pending exception that the proxy rethrows right after the call. Strings that native code
/// returns are made through the registered string callback.
/// </summary>
class LumaSWIGWrapperPINVOKE {

  /// <summary>
  /// Its static constructor hands the native library one delegate per managed exception type.
  /// Native code therefore chooses which exception a failure becomes by choosing which callback it
  /// calls, and each callback stores the exception instead of throwing it across the native frames.
  /// </summary>
  protected class SWIGExceptionHelper {

    /// <summary>
    /// Native code calls these delegates with a message, and the argument kinds also get a
    /// parameter name. The delegate marshaler has already converted both to managed strings before
    /// the lambda runs.
    /// </summary>
    public delegate void ExceptionDelegate(string message);
    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    // Static fields keep the delegates alive for as long as native code may call them.
    static ExceptionDelegate applicationDelegate = message => SWIGPendingException.Set(new ApplicationException(message, SWIGPendingException.Retrieve()));
    /// <summary>
    /// Each of these builds its exception with whatever this thread already had pending as the
    /// inner exception. Retrieve clears the slot before Set runs, so two native errors raised in
    /// one call nest instead of tripping the missed-exception check in Set. For example, an
    /// IOException reported after an OverflowException becomes an IOException whose InnerException
    /// is the OverflowException.
    /// </summary>
    static ExceptionDelegate arithmeticDelegate = message => SWIGPendingException.Set(new ArithmeticException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate divideByZeroDelegate = message => SWIGPendingException.Set(new DivideByZeroException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate indexOutOfRangeDelegate = message => SWIGPendingException.Set(new IndexOutOfRangeException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate invalidCastDelegate = message => SWIGPendingException.Set(new InvalidCastException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate invalidOperationDelegate = message => SWIGPendingException.Set(new InvalidOperationException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate ioDelegate = message => SWIGPendingException.Set(new System.IO.IOException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate nullReferenceDelegate = message => SWIGPendingException.Set(new NullReferenceException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate outOfMemoryDelegate = message => SWIGPendingException.Set(new OutOfMemoryException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate overflowDelegate = message => SWIGPendingException.Set(new OverflowException(message, SWIGPendingException.Retrieve()));
    static ExceptionDelegate systemDelegate = message => SWIGPendingException.Set(new SystemException(message, SWIGPendingException.Retrieve()));

    /// <summary>
    /// ArgumentException has a constructor that takes a message, a parameter name and an inner
    /// exception, so an earlier pending exception is nested here just as in the delegates above.
    /// </summary>
    static ExceptionArgumentDelegate argumentDelegate = (message, paramName) => SWIGPendingException.Set(new ArgumentException(message, paramName, SWIGPendingException.Retrieve()));
    /// <summary>
    /// ArgumentNullException has no constructor that takes a parameter name and an inner exception
    /// together, so the earlier pending exception is flattened into the text instead. With the
    /// message "value was null." and a pending exception whose Message is "bad path", the result
    /// reads "value was null. Inner Exception: bad path", and InnerException stays null. The
    /// constructor takes the parameter name first and the message second.
    /// </summary>
    static ExceptionArgumentDelegate argumentNullDelegate = (message, paramName) => {
      Exception e = SWIGPendingException.Retrieve();
      if (e != null) message = message + " Inner Exception: " + e.Message;
      SWIGPendingException.Set(new ArgumentNullException(paramName, message));
    };
    /// <summary>
    /// This flattens the earlier exception for the same reason. The (paramName, message)
    /// constructor of ArgumentOutOfRangeException carries no inner exception, so only the earlier
    /// exception's Message survives, appended to the text, and its type and stack trace are lost.
    /// </summary>
    static ExceptionArgumentDelegate argumentOutOfRangeDelegate = (message, paramName) => {
      Exception e = SWIGPendingException.Retrieve();
      if (e != null) message = message + " Inner Exception: " + e.Message;
      SWIGPendingException.Set(new ArgumentOutOfRangeException(paramName, message));
    };

    /// <summary>
    /// Registers the eleven plain callbacks with the native library. Only the position of each
    /// parameter tells native code which exception type a pointer stands for, so this order must
    /// match the native function's order exactly.
    /// </summary>
    [DllImport("LumaSWIGWrapper", EntryPoint="SWIGRegisterExceptionCallbacks_LumaSWIGWrapper")]
    public static extern void SWIGRegisterExceptionCallbacks_LumaSWIGWrapper(
                                ExceptionDelegate applicationDelegate,
                                ExceptionDelegate arithmeticDelegate,
                                ExceptionDelegate divideByZeroDelegate,
                                ExceptionDelegate indexOutOfRangeDelegate,
                                ExceptionDelegate invalidCastDelegate,
                                ExceptionDelegate invalidOperationDelegate,
                                ExceptionDelegate ioDelegate,
                                ExceptionDelegate nullReferenceDelegate,
                                ExceptionDelegate outOfMemoryDelegate,
                                ExceptionDelegate overflowDelegate,
                                ExceptionDelegate systemExceptionDelegate);

    /// <summary>
    /// The managed method name differs from the export it binds to, because the words Callbacks and
    /// Argument are swapped. The runtime looks up only the EntryPoint string, so that string alone
    /// has to match the native library.
    /// </summary>
    [DllImport("LumaSWIGWrapper", EntryPoint="SWIGRegisterExceptionArgumentCallbacks_LumaSWIGWrapper")]
    public static extern void SWIGRegisterExceptionCallbacksArgument_LumaSWIGWrapper(
                                ExceptionArgumentDelegate argumentDelegate,
                                ExceptionArgumentDelegate argumentNullDelegate,
                                ExceptionArgumentDelegate argumentOutOfRangeDelegate);

    /// <summary>
    /// Runs once, when the field initializer of the outer class creates the first instance. It
    /// registers the plain callbacks first and the argument callbacks second. If the native library
    /// can't be loaded here, the failure surfaces as a TypeInitializationException that wraps the
    /// loader's exception.
    /// </summary>
    static SWIGExceptionHelper() {
      SWIGRegisterExceptionCallbacks_LumaSWIGWrapper(
                                applicationDelegate,
                                arithmeticDelegate,
                                divideByZeroDelegate,
                                indexOutOfRangeDelegate,
                                invalidCastDelegate,
                                invalidOperationDelegate,
                                ioDelegate,
                                nullReferenceDelegate,
                                outOfMemoryDelegate,
                                overflowDelegate,
                                systemDelegate);

      SWIGRegisterExceptionCallbacksArgument_LumaSWIGWrapper(
                                argumentDelegate,
                                argumentNullDelegate,
                                argumentOutOfRangeDelegate);
    }
  }

  /// <summary>
  /// Creating this instance in a static field initializer is what runs the helper's static
  /// constructor. The instance itself has no fields and carries no state. Without it, native errors
  /// would have no registered callback to report through.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// At most one exception waits per thread, between the native callback that sets it and the
  /// proxy's check after the call. The count lets Pending skip the thread-static read while no
  /// thread has one.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot, so an error raised on one thread is rethrown
    /// only by a proxy call on that same thread. The initializer runs only on the thread that
    /// initializes the class, but every other thread starts from the default value, which is also
    /// null.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;
    /// <summary>
    /// Shared by all threads, this counts the threads whose slot currently holds an exception.
    /// Pending and Retrieve use it only as a shortcut; the thread's own slot still decides.
    /// </summary>
    private static int numExceptionsPending = 0;
    /// <summary>
    /// A private lock object, so that increments and decrements of the shared count from several
    /// threads at once are not lost.
    /// </summary>
    private static readonly object exceptionsLock = new object();

    /// <summary>
    /// Checked right after every native call. While the count is zero, the thread-static slot isn't
    /// read at all. When another thread has an error pending, the count is nonzero but this
    /// thread's slot is null, so the result is still false.
    /// </summary>
    public static bool Pending {
      get {
        return numExceptionsPending > 0 && pendingException != null;
      }
    }

    /// <summary>
    /// A second exception before the first was retrieved means a proxy skipped its check; that
    /// is reported rather than lost.
    /// </summary>
    public static void Set(Exception e) {
      // Set is reached from the native callbacks, so a slot that is already filled means the
      // previous error was never retrieved. The thrown ApplicationException carries the earlier
      // exception in its text and the new one as its inner exception. Because the throw happens
      // before the assignment, the slot keeps the earlier exception.
      if (pendingException != null)
        throw new ApplicationException("FATAL: An earlier pending exception from unmanaged code was missed and thus not thrown (" + pendingException.ToString() + ")", e);
      pendingException = e;
      // The count is incremented under the lock because several threads can report errors at once.
      // Retrieve decrements the same count under the same lock, so each successful Set is matched
      // by exactly one decrement.
      lock(exceptionsLock) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Returns the waiting exception of this thread and clears it, or null.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = null;
      // When no thread has anything pending, which is the usual case after a successful call, this
      // returns null without touching the thread-static slot.
      if (numExceptionsPending > 0) {
        if (pendingException != null) {
          e = pendingException;
          // The slot is cleared before the count is decremented. A callback that calls Retrieve
          // and then Set, as every delegate in SWIGExceptionHelper does, therefore finds an empty
          // slot and passes Set's check.
          pendingException = null;
          lock(exceptionsLock) {
            numExceptionsPending--;
          }
        }
      }
      return e;
    }
  }

  /// <summary>
  /// Registers one managed callback with the native library when it is initialized, in the same way
  /// SWIGExceptionHelper does. The delegate is held in a static field for the life of the process.
  /// </summary>
  protected class SWIGStringHelper {

    public delegate string SWIGStringDelegate(string message);
    /// <summary>
    /// Returns its argument unchanged; the work happens in the marshaling. The native character
    /// pointer becomes a managed string on the way in, and the returned string becomes a native
    /// string again on the way out. A string returned from a managed delegate to native code is
    /// allocated with CoTaskMemAlloc, which matches what the string-returning entry points below
    /// free.
    /// </summary>
    static SWIGStringDelegate stringDelegate = cString => cString;

    [DllImport("LumaSWIGWrapper", EntryPoint="SWIGRegisterStringCallback_LumaSWIGWrapper")]
    public static extern void SWIGRegisterStringCallback_LumaSWIGWrapper(SWIGStringDelegate stringDelegate);

    /// <summary>
    /// Runs once, triggered by the swigStringHelper field initializer, in the same way the
    /// exception helper is triggered.
    /// </summary>
    static SWIGStringHelper() {
      SWIGRegisterStringCallback_LumaSWIGWrapper(stringDelegate);
    }
  }

  /// <summary>
  /// Like swigExceptionHelper, this instance carries no state. The initializer exists only to
  /// register the string callback as a side effect.
  /// </summary>
  protected static SWIGStringHelper swigStringHelper = new SWIGStringHelper();

  /// <summary>
  /// Each import names the bare library LumaSWIGWrapper, which the runtime resolves to the
  /// platform's library file, and uses the default Winapi calling convention. Only the EntryPoint
  /// string is looked up, and a missing export throws EntryPointNotFoundException on the first call
  /// to that method. This entry point hands native code a delegate to call back into managed code.
  /// Native code can keep the resulting function pointer after the call returns, so the delegate
  /// must stay reachable for as long as the native object may call it.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_IC2PAAccessTokenProvider_director_connect___")]
  public static extern void IC2PAAccessTokenProvider_director_connect(HandleRef jarg1, IC2PAAccessTokenProvider.SwigDelegateIC2PAAccessTokenProvider_0 delegate0);
  /// <summary>
  /// Every entry point's first HandleRef argument is the native object to act on. The marshaler
  /// passes only its Handle and keeps the Wrapper reachable until the call returns. This getter
  /// returns a plain int, and no enum type is declared for it here, so a caller that wants an
  /// enumeration must cast.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_GetAIContentLabelingPolicy___")]
  public static extern int AIExporterSettings_GetAIContentLabelingPolicy(HandleRef jarg1);
  /// <summary>
  /// Returns a raw native pointer. Nothing here wraps it or records whether the managed side owns
  /// it, so whoever wraps it must decide which delete_ export, if any, may later be called on it.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_GetC2PAAccessTokenProvider___")]
  public static extern IntPtr AIExporterSettings_GetC2PAAccessTokenProvider(HandleRef jarg1);
  /// <summary>
  /// For an entry point declared to return string, the marshaler copies the returned native
  /// characters into a new managed string and then frees the native buffer with CoTaskMemFree. The
  /// native side must therefore return memory allocated that way, as the SWIGStringHelper
  /// callback's result is. Every string-returning entry point below works the same way.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_GetContentCredentialsServiceBaseUrl___")]
  public static extern string AIExporterSettings_GetContentCredentialsServiceBaseUrl(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_SetAIContentLabelingPolicy___")]
  public static extern void AIExporterSettings_SetAIContentLabelingPolicy(HandleRef jarg1, int jarg2);
  /// <summary>
  /// The second HandleRef is the object being attached. The getCPtr methods of the proxies turn a
  /// null proxy into a zero handle, so passing null reaches native code as a null pointer instead
  /// of failing in managed code.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_SetC2PAAccessTokenProvider___")]
  public static extern void AIExporterSettings_SetC2PAAccessTokenProvider(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AIExporterSettings_SetContentCredentialsServiceBaseUrl___")]
  public static extern void AIExporterSettings_SetContentCredentialsServiceBaseUrl(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Takes no object. An _get export without a HandleRef reads a native global or constant, and it
  /// reads the value again on every call because nothing caches it on the managed side.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AUTORAMP_get___")]
  public static extern int AUTORAMP_get();
  /// <summary>
  /// Returns a raw pointer from the bridge object. The signature gives it no type, so it is handed
  /// on as an opaque IntPtr and must not be passed to a delete_ export without knowing what it
  /// points at.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AccessTokenProviderBridge_GetProviderFunc___")]
  public static extern IntPtr AccessTokenProviderBridge_GetProviderFunc(HandleRef jarg1);
  /// <summary>
  /// Time arguments across these entry points cross as 64-bit long values. Their units are defined
  /// on the native side, and the same long type serves for start times, durations, range ends and
  /// trim points.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AnimationDoubleParameter_SetValueAtTime___")]
  public static extern void AnimationDoubleParameter_SetValueAtTime(HandleRef jarg1, long jarg2, double jarg3);
  /// <summary>
  /// A bool parameter or return value without a MarshalAs attribute is marshaled as a 4-byte Win32
  /// BOOL, with zero for false and any nonzero value for true. The native functions must use a
  /// 4-byte boolean for these values to be read correctly in both directions.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AudioExporterSettings_GetSmoothAudio___")]
  public static extern bool AudioExporterSettings_GetSmoothAudio(HandleRef jarg1);
  /// <summary>
  /// Unlike the other entry points, the SWIGUpcast functions take and return a raw IntPtr. Given a
  /// pointer to the derived native object, they return the pointer to use as its base type. The two
  /// addresses need not be equal, so a derived pointer isn't passed where a base pointer is
  /// expected without this conversion.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AudioExporterSettings_SWIGUpcast___")]
  public static extern IntPtr AudioExporterSettings_SWIGUpcast(IntPtr jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_AudioExporterSettings_SetSmoothAudio___")]
  public static extern void AudioExporterSettings_SetSmoothAudio(HandleRef jarg1, bool jarg2);
  /// <summary>
  /// Returns an address as IntPtr with no length attached, so the extent of the memory comes from
  /// Height and Stride. With a Stride of 400, row 3 starts at Buffer + 1200, and Height rows span
  /// Height * Stride bytes. Rows are addressed by Stride, not by Width.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Bitmap_Buffer___")]
  public static extern IntPtr Bitmap_Buffer(HandleRef jarg1);
  /// <summary>
  /// Width and Height come back as uint while Stride is a signed int. Mixing them in C# arithmetic
  /// promotes the result to long unless a value is cast first.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Bitmap_Height_get___")]
  public static extern uint Bitmap_Height_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Bitmap_Stride_get___")]
  public static extern int Bitmap_Stride_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Bitmap_Width_get___")]
  public static extern uint Bitmap_Width_get(HandleRef jarg1);
  /// <summary>
  /// A static factory that takes only a JSON string and no object handle. It returns the parsed
  /// payload as a raw IntPtr, and a parse failure surfaces either through the result or through the
  /// exception callbacks.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_ParseJSONString___")]
  public static extern IntPtr CAIAudiateToCamtasiaAdaptivePayload_ParseJSONString(string jarg1);
  /// <summary>
  /// The payload's fields are exposed as _get/_set pairs. Each call reads or writes the native
  /// field directly, so there is no managed copy to keep in sync.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_destinationProject_get___")]
  public static extern int CAIAudiateToCamtasiaAdaptivePayload_destinationProject_get(HandleRef jarg1);
  /// <summary>
  /// The int is written as given; nothing on the managed side checks its range.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_destinationProject_set___")]
  public static extern void CAIAudiateToCamtasiaAdaptivePayload_destinationProject_set(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_get___")]
  public static extern string CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_get(HandleRef jarg1);
  /// <summary>
  /// The default marshaling copies a managed string argument into a temporary native buffer that
  /// lives only for the duration of the call. Native code that keeps the text must therefore take
  /// its own copy.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_set___")]
  public static extern void CAIAudiateToCamtasiaAdaptivePayload_linkingSessionID_set(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_get___")]
  public static extern string CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_set___")]
  public static extern void CAIAudiateToCamtasiaAdaptivePayload_originalCamtasiaProjectPath_set(HandleRef jarg1, string jarg2);
  /// <summary>
  /// The eight ClientResourcePaths setters that the proxy in ClientResourcePaths.cs calls. The two
  /// that take folder lists receive the handle of a String_Vector, which String_Vector_Add fills,
  /// instead of a string.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetColorLUTFolders___")]
  public static extern void ClientResourcePaths_SetColorLUTFolders(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetCursorImagePacksFolder___")]
  public static extern void ClientResourcePaths_SetCursorImagePacksFolder(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetCursorImagesFolder___")]
  public static extern void ClientResourcePaths_SetCursorImagesFolder(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetCursorSoundFXFolder___")]
  public static extern void ClientResourcePaths_SetCursorSoundFXFolder(HandleRef jarg1, string jarg2);
  /// <summary>
  /// The folder list crosses as one handle. A null String_Vector proxy becomes a zero pointer
  /// through getCPtr, as with any other proxy argument.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetDeviceFrameFolders___")]
  public static extern void ClientResourcePaths_SetDeviceFrameFolders(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetKeystrokeImagesDirectory___")]
  public static extern void ClientResourcePaths_SetKeystrokeImagesDirectory(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetKeystrokeInformationDirectory___")]
  public static extern void ClientResourcePaths_SetKeystrokeInformationDirectory(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ClientResourcePaths_SetMediaImagesFolder___")]
  public static extern void ClientResourcePaths_SetMediaImagesFolder(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Parameterless getters for the native DEF_MP4_VIDEO_ values. All of them return int, and
  /// because the managed side keeps no copy, each read is a separate native call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_BITRATE_get___")]
  public static extern int DEF_MP4_VIDEO_BITRATE_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get___")]
  public static extern int DEF_MP4_VIDEO_KEYFRAME_INTERVAL_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_MAX_BITRATE_get___")]
  public static extern int DEF_MP4_VIDEO_MAX_BITRATE_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_MAX_B_FRAMES_get___")]
  public static extern int DEF_MP4_VIDEO_MAX_B_FRAMES_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_MAX_HEIGHT_get___")]
  public static extern int DEF_MP4_VIDEO_MAX_HEIGHT_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_MAX_WIDTH_get___")]
  public static extern int DEF_MP4_VIDEO_MAX_WIDTH_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_MIN_BITRATE_get___")]
  public static extern int DEF_MP4_VIDEO_MIN_BITRATE_get();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_DEF_MP4_VIDEO_QUALITY_get___")]
  public static extern int DEF_MP4_VIDEO_QUALITY_get();
  /// <summary>
  /// Called on a provider handle. The token comes back through the string-return marshaling
  /// described above, so the native buffer is freed by the marshaler once it has been copied.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_IC2PAAccessTokenProvider_GetAccessToken___")]
  public static extern string IC2PAAccessTokenProvider_GetAccessToken(HandleRef jarg1);
  /// <summary>
  /// Forwards the string and the two ints as given and returns a raw pointer to a loader. The
  /// caller wraps that pointer, if it wraps it at all, and decides who deletes it.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoaderFactory_CreateImageLoader___")]
  public static extern IntPtr ImageLoaderFactory_CreateImageLoader(HandleRef jarg1, string jarg2, int jarg3, int jarg4);
  /// <summary>
  /// Returns the loader's bitmap as a raw pointer. Its dimensions, stride and buffer are then read
  /// through the Bitmap_ entry points above.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoader_GetBitmap___")]
  public static extern IntPtr ImageLoader_GetBitmap(HandleRef jarg1);
  /// <summary>
  /// Four separate exports for one load operation, each taking one trailing argument fewer:
  /// (double, int, int), (double, int), (double) and none. Because each form is its own export,
  /// whatever a shorter form leaves out is supplied by the native side.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoader_Load__SWIG_0___")]
  public static extern void ImageLoader_Load__SWIG_0(HandleRef jarg1, double jarg2, int jarg3, int jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoader_Load__SWIG_1___")]
  public static extern void ImageLoader_Load__SWIG_1(HandleRef jarg1, double jarg2, int jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoader_Load__SWIG_2___")]
  public static extern void ImageLoader_Load__SWIG_2(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ImageLoader_Load__SWIG_3___")]
  public static extern void ImageLoader_Load__SWIG_3(HandleRef jarg1);
  /// <summary>
  /// Free functions that take one int and return a BOOL-marshaled result. The int is passed as is,
  /// so a value from an enumeration must be cast before the call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_IsWARP___")]
  public static extern bool IsWARP(int jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_IsWebGPU___")]
  public static extern bool IsWebGPU(int jarg1);
  /// <summary>
  /// Setting a value passes a long time and a string together. Each lookup takes a long time and
  /// returns a new managed string on every call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_LeftStringParameter_SetValueAtTime___")]
  public static extern void LeftStringParameter_SetValueAtTime(HandleRef jarg1, long jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_LeftStringParameter_ValueAtTime___")]
  public static extern string LeftStringParameter_ValueAtTime(HandleRef jarg1, long jarg2);
  /// <summary>
  /// Called by LocalizedResourceProvider.SetLocalizedPlaceholderMediaSubText, which checks for a
  /// pending exception immediately afterwards.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_LocalizedResourceProvider_SetLocalizedPlaceholderMediaSubText___")]
  public static extern void LocalizedResourceProvider_SetLocalizedPlaceholderMediaSubText(HandleRef jarg1, string jarg2);
  /// <summary>
  /// MP4ExporterSettings has method-style exports such as GetKeyframeInterval and
  /// SetKeyframeInterval, and also field accessors such as KeyframeInterval_get and
  /// KeyframeInterval_set for the same names. These are distinct native exports, and nothing on the
  /// managed side ties each pair together.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_AddKeyframeTime___")]
  public static extern void MP4ExporterSettings_AddKeyframeTime(HandleRef jarg1, long jarg2);
  /// <summary>
  /// Returns another object reached from these settings as a raw pointer. The signature says
  /// nothing about its type or its ownership.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_ExporterSettings___")]
  public static extern IntPtr MP4ExporterSettings_ExporterSettings(HandleRef jarg1);
  /// <summary>
  /// Repeats the labeling-policy, token-provider and service-URL accessors of AIExporterSettings
  /// with separate exports of its own, so each type is always called through its own entry points.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetAIContentLabelingPolicy___")]
  public static extern int MP4ExporterSettings_GetAIContentLabelingPolicy(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetAudioBitrate___")]
  public static extern int MP4ExporterSettings_GetAudioBitrate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetC2PAAccessTokenProvider___")]
  public static extern IntPtr MP4ExporterSettings_GetC2PAAccessTokenProvider(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetContentCredentialsServiceBaseUrl___")]
  public static extern string MP4ExporterSettings_GetContentCredentialsServiceBaseUrl(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetKeyframeInterval___")]
  public static extern int MP4ExporterSettings_GetKeyframeInterval(HandleRef jarg1);
  /// <summary>
  /// The frame rate crosses as a 32-bit float, while most other numbers here are int or double. A
  /// float keeps only about seven significant digits, so a rate such as 29.97 comes back as the
  /// nearest float value.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetOutputFrameRate___")]
  public static extern float MP4ExporterSettings_GetOutputFrameRate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetOutputHeight___")]
  public static extern int MP4ExporterSettings_GetOutputHeight(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetOutputWidth___")]
  public static extern int MP4ExporterSettings_GetOutputWidth(HandleRef jarg1);
  /// <summary>
  /// The GPU-encoding and audio flags are BOOL-marshaled like every other bool in this class.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetUseGpuEncoding___")]
  public static extern bool MP4ExporterSettings_GetUseGpuEncoding(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetVideoBitrate___")]
  public static extern int MP4ExporterSettings_GetVideoBitrate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetVideoProfile___")]
  public static extern int MP4ExporterSettings_GetVideoProfile(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetVideoQuality___")]
  public static extern int MP4ExporterSettings_GetVideoQuality(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_GetWillEncodeAudio___")]
  public static extern bool MP4ExporterSettings_GetWillEncodeAudio(HandleRef jarg1);
  /// <summary>
  /// Field accessors for the same settings as the Get/Set pairs above. A _set export writes the
  /// native field directly instead of going through the matching SetX export.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_KeyframeInterval_get___")]
  public static extern int MP4ExporterSettings_KeyframeInterval_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_KeyframeInterval_set___")]
  public static extern void MP4ExporterSettings_KeyframeInterval_set(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputFrameRate_get___")]
  public static extern float MP4ExporterSettings_OutputFrameRate_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputFrameRate_set___")]
  public static extern void MP4ExporterSettings_OutputFrameRate_set(HandleRef jarg1, float jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputHeight_get___")]
  public static extern int MP4ExporterSettings_OutputHeight_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputHeight_set___")]
  public static extern void MP4ExporterSettings_OutputHeight_set(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputWidth_get___")]
  public static extern int MP4ExporterSettings_OutputWidth_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_OutputWidth_set___")]
  public static extern void MP4ExporterSettings_OutputWidth_set(HandleRef jarg1, int jarg2);
  /// <summary>
  /// Converts the pointer to its base type, as AudioExporterSettings_SWIGUpcast does.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SWIGUpcast___")]
  public static extern IntPtr MP4ExporterSettings_SWIGUpcast(IntPtr jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetAIContentLabelingPolicy___")]
  public static extern void MP4ExporterSettings_SetAIContentLabelingPolicy(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetAudioBitrate___")]
  public static extern void MP4ExporterSettings_SetAudioBitrate(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetC2PAAccessTokenProvider___")]
  public static extern void MP4ExporterSettings_SetC2PAAccessTokenProvider(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetContentCredentialsServiceBaseUrl___")]
  public static extern void MP4ExporterSettings_SetContentCredentialsServiceBaseUrl(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetKeyframeInterval___")]
  public static extern void MP4ExporterSettings_SetKeyframeInterval(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetOutputFrameRate___")]
  public static extern void MP4ExporterSettings_SetOutputFrameRate(HandleRef jarg1, float jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetOutputHeight___")]
  public static extern void MP4ExporterSettings_SetOutputHeight(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetOutputWidth___")]
  public static extern void MP4ExporterSettings_SetOutputWidth(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetUseGpuEncoding___")]
  public static extern void MP4ExporterSettings_SetUseGpuEncoding(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetVideoBitrate___")]
  public static extern void MP4ExporterSettings_SetVideoBitrate(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetVideoProfile___")]
  public static extern void MP4ExporterSettings_SetVideoProfile(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetVideoQuality___")]
  public static extern void MP4ExporterSettings_SetVideoQuality(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_SetWillEncodeAudio___")]
  public static extern void MP4ExporterSettings_SetWillEncodeAudio(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_UseGpuEncoding_get___")]
  public static extern bool MP4ExporterSettings_UseGpuEncoding_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_UseGpuEncoding_set___")]
  public static extern void MP4ExporterSettings_UseGpuEncoding_set(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_VideoProfile_get___")]
  public static extern int MP4ExporterSettings_VideoProfile_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_VideoProfile_set___")]
  public static extern void MP4ExporterSettings_VideoProfile_set(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_VideoQuality_get___")]
  public static extern int MP4ExporterSettings_VideoQuality_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4ExporterSettings_VideoQuality_set___")]
  public static extern void MP4ExporterSettings_VideoQuality_set(HandleRef jarg1, int jarg2);
  /// <summary>
  /// Every MP4Transcoder call takes the transcoder's handle. An error raised during a call is
  /// parked through the callbacks and surfaces only when that call returns and the proxy checks
  /// Pending, so an error from a long call appears only after that call has finished.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_Cancel___")]
  public static extern void MP4Transcoder_Cancel(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_CurrentErrorMessage___")]
  public static extern string MP4Transcoder_CurrentErrorMessage(HandleRef jarg1);
  /// <summary>
  /// Progress comes back as a plain int; the managed signature puts no range on it.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_CurrentProgressPercentage___")]
  public static extern int MP4Transcoder_CurrentProgressPercentage(HandleRef jarg1);
  /// <summary>
  /// Takes and returns a raw IntPtr like the SWIGUpcast functions, turning a transcoder pointer
  /// into the pointer to use for its IExporter interface.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_IExporter_GetInterfaceCPtr___")]
  public static extern IntPtr MP4Transcoder_IExporter_GetInterfaceCPtr(IntPtr jarg1);
  /// <summary>
  /// The handler is passed by HandleRef, so its wrapper is kept alive only for the duration of this
  /// call. Keeping it alive for as long as native code may use it is the job of the code that owns
  /// it.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_SetProgressHandler___")]
  public static extern void MP4Transcoder_SetProgressHandler(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Each range crosses as two longs. The signature doesn't say whether they mean start and end or
  /// start and length; the native side defines that.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_SetRangeToExport___")]
  public static extern void MP4Transcoder_SetRangeToExport(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_SetRangeToPrime___")]
  public static extern void MP4Transcoder_SetRangeToPrime(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_Start___")]
  public static extern void MP4Transcoder_Start(HandleRef jarg1);
  /// <summary>
  /// Returns the library object as a raw pointer. SimplePreview_SimpleVSTLibrary and
  /// delete_SimpleVSTLibrary further down deal with the same type.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_VstLibrary___")]
  public static extern IntPtr MP4Transcoder_VstLibrary(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MP4Transcoder_WaitUntilFinished___")]
  public static extern void MP4Transcoder_WaitUntilFinished(HandleRef jarg1);
  /// <summary>
  /// Every Media export takes the media's handle first. Sub-objects such as crops, opacity,
  /// position or volume come back as raw pointers, while scalars come back directly as int, long,
  /// double, uint or bool.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddAudiateLinkedSessionMetadata___")]
  public static extern void Media_AddAudiateLinkedSessionMetadata(HandleRef jarg1);
  /// <summary>
  /// Effects, behavior effects and transitions are attached by handle. Left and right transitions
  /// each have an Add, a Set, a Has and a getter export of their own.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddBehaviorEffect___")]
  public static extern void Media_AddBehaviorEffect(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddEffect___")]
  public static extern void Media_AddEffect(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddLeftTransition___")]
  public static extern void Media_AddLeftTransition(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddRightTransition___")]
  public static extern void Media_AddRightTransition(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Adding a visual animation returns an IntPtr, whether it is given an animation handle or a
  /// start and end long through the StartEnd form.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddVisualAnimation___")]
  public static extern IntPtr Media_AddVisualAnimation(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_AddVisualAnimationStartEnd___")]
  public static extern IntPtr Media_AddVisualAnimationStartEnd(HandleRef jarg1, long jarg2, long jarg3);
  /// <summary>
  /// Returns a raw pointer. Whether delete_Media may later run on it is decided by the code that
  /// wraps it, not by this signature.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Clone___")]
  public static extern IntPtr Media_Clone(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CommandExecutor___")]
  public static extern IntPtr Media_CommandExecutor(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CreateExtendedFrame___")]
  public static extern IntPtr Media_CreateExtendedFrame(HandleRef jarg1, long jarg2, long jarg3);
  /// <summary>
  /// The four crop getters return raw pointers, one export per edge, and none of them takes an
  /// extra argument.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CropBottom___")]
  public static extern IntPtr Media_CropBottom(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CropLeft___")]
  public static extern IntPtr Media_CropLeft(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CropRight___")]
  public static extern IntPtr Media_CropRight(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CropTop___")]
  public static extern IntPtr Media_CropTop(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_CursorOpacity___")]
  public static extern IntPtr Media_CursorOpacity(HandleRef jarg1);
  /// <summary>
  /// Parameters are looked up by string key, separately for each type. DoubleParam, IntParam,
  /// PointParam, RectParam and StringParam each take the key and return a raw pointer, and the key
  /// is passed unchanged.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_DoubleParam___")]
  public static extern IntPtr Media_DoubleParam(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Duration is reachable both as a field, through Duration_get and Duration_set, and through
  /// GetDuration and SetDuration. Each pair is its own export.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Duration_get___")]
  public static extern long Media_Duration_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Duration_set___")]
  public static extern void Media_Duration_set(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Effects___")]
  public static extern IntPtr Media_Effects(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_FirstEffectWithName___")]
  public static extern IntPtr Media_FirstEffectWithName(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Converts one long time into another long; the native side defines both time bases.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_FromGlobalToParametricCSTime___")]
  public static extern long Media_FromGlobalToParametricCSTime(HandleRef jarg1, long jarg2);
  /// <summary>
  /// The colour label comes back as a raw pointer and goes in by handle through SetColorLabel.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetColorLabel___")]
  public static extern IntPtr Media_GetColorLabel(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetDuration___")]
  public static extern long Media_GetDuration(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetFilename___")]
  public static extern string Media_GetFilename(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetGain___")]
  public static extern double Media_GetGain(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetHeight___")]
  public static extern int Media_GetHeight(HandleRef jarg1);
  /// <summary>
  /// Integer metadata is keyed by string. GetMetaDataInt and SetMetaDataInt both pass the key
  /// through unchanged.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetMetaDataInt___")]
  public static extern int Media_GetMetaDataInt(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetMixToMono___")]
  public static extern bool Media_GetMixToMono(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetName___")]
  public static extern string Media_GetName(HandleRef jarg1);
  /// <summary>
  /// Counts come back as uint, an unsigned 32-bit value, so assigning one to an int variable needs
  /// a cast in C#.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetNumberOfEffects___")]
  public static extern uint Media_GetNumberOfEffects(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetNumberOfVisualAnimations___")]
  public static extern uint Media_GetNumberOfVisualAnimations(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetStartTime___")]
  public static extern long Media_GetStartTime(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetTrackNumber___")]
  public static extern int Media_GetTrackNumber(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_GetWidth___")]
  public static extern int Media_GetWidth(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_HasAudio___")]
  public static extern bool Media_HasAudio(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_HasLeftTransition___")]
  public static extern bool Media_HasLeftTransition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_HasRightTransition___")]
  public static extern bool Media_HasRightTransition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_HasTranscriptionParam___")]
  public static extern bool Media_HasTranscriptionParam(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_HasVisual___")]
  public static extern bool Media_HasVisual(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Height_get___")]
  public static extern int Media_Height_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IntParam___")]
  public static extern IntPtr Media_IntParam(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IsAudioMedia___")]
  public static extern bool Media_IsAudioMedia(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IsImageMedia___")]
  public static extern bool Media_IsImageMedia(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IsPlaceholder___")]
  public static extern bool Media_IsPlaceholder(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IsValid___")]
  public static extern bool Media_IsValid(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_IsVisualMedia___")]
  public static extern bool Media_IsVisualMedia(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_LeftTransition___")]
  public static extern IntPtr Media_LeftTransition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_LoudnessNormalizationEnabled___")]
  public static extern bool Media_LoudnessNormalizationEnabled(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_MediaRange___")]
  public static extern IntPtr Media_MediaRange(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Opacity___")]
  public static extern IntPtr Media_Opacity(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_PointParam___")]
  public static extern IntPtr Media_PointParam(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RectParam___")]
  public static extern IntPtr Media_RectParam(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RemoveAllEffects___")]
  public static extern void Media_RemoveAllEffects(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RemoveAudio___")]
  public static extern void Media_RemoveAudio(HandleRef jarg1);
  /// <summary>
  /// Removal takes the effect by handle. A proxy that follows the Dispose pattern of
  /// ClientResourcePaths sends a zero pointer once it has been disposed, because Dispose zeroes the
  /// handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RemoveEffect___")]
  public static extern void Media_RemoveEffect(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RemoveFromTrack___")]
  public static extern void Media_RemoveFromTrack(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_RightTransition___")]
  public static extern IntPtr Media_RightTransition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SWIGUpcast___")]
  public static extern IntPtr Media_SWIGUpcast(IntPtr jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SceneMediaRole___")]
  public static extern IntPtr Media_SceneMediaRole(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetColorLabel___")]
  public static extern void Media_SetColorLabel(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetDuration___")]
  public static extern void Media_SetDuration(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetGain___")]
  public static extern void Media_SetGain(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetLeftEdgeModificationLength___")]
  public static extern void Media_SetLeftEdgeModificationLength(HandleRef jarg1, long jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetLeftTransition___")]
  public static extern void Media_SetLeftTransition(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetLoudnessNormalizationEnabled___")]
  public static extern void Media_SetLoudnessNormalizationEnabled(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetMetaDataInt___")]
  public static extern void Media_SetMetaDataInt(HandleRef jarg1, string jarg2, int jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetMixToMono___")]
  public static extern void Media_SetMixToMono(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetName___")]
  public static extern void Media_SetName(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetRightTransition___")]
  public static extern void Media_SetRightTransition(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// SetScale takes its two axes as two separate doubles, and SetSize takes them as two ints.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetScale___")]
  public static extern void Media_SetScale(HandleRef jarg1, double jarg2, double jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetSceneMediaRole___")]
  public static extern void Media_SetSceneMediaRole(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetSize___")]
  public static extern void Media_SetSize(HandleRef jarg1, int jarg2, int jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SetStartTime___")]
  public static extern void Media_SetStartTime(HandleRef jarg1, long jarg2);
  /// <summary>
  /// Skew, rotation, position and scale each have one getter per axis, and every one of them
  /// returns a raw pointer.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SkewX___")]
  public static extern IntPtr Media_SkewX(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SkewY___")]
  public static extern IntPtr Media_SkewY(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SkewZ___")]
  public static extern IntPtr Media_SkewZ(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SourceEffect___")]
  public static extern IntPtr Media_SourceEffect(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SourceTranscription___")]
  public static extern IntPtr Media_SourceTranscription(HandleRef jarg1);
  /// <summary>
  /// Splitting takes a long time, acts on the media whose handle is passed, and returns a raw
  /// IntPtr.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_SplitAtTime___")]
  public static extern IntPtr Media_SplitAtTime(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Stretch___")]
  public static extern void Media_Stretch(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_StringParam___")]
  public static extern IntPtr Media_StringParam(HandleRef jarg1, string jarg2);
  /// <summary>
  /// TimeRange and MediaRange return raw pointers rather than pairs of longs.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_TimeRange___")]
  public static extern IntPtr Media_TimeRange(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_TimeStretchScalar___")]
  public static extern double Media_TimeStretchScalar(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Toc___")]
  public static extern IntPtr Media_Toc(HandleRef jarg1);
  /// <summary>
  /// Takes a long time and a point by handle and returns a raw IntPtr for the result.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_TransformPointAtTime___")]
  public static extern IntPtr Media_TransformPointAtTime(HandleRef jarg1, long jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_TrimEnd___")]
  public static extern void Media_TrimEnd(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_TrimStart___")]
  public static extern void Media_TrimStart(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Type___")]
  public static extern IntPtr Media_Type(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_VisualAnimations___")]
  public static extern IntPtr Media_VisualAnimations(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Volume___")]
  public static extern IntPtr Media_Volume(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_Width_get___")]
  public static extern int Media_Width_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_XPosition___")]
  public static extern IntPtr Media_XPosition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_XRotation___")]
  public static extern IntPtr Media_XRotation(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_XScale___")]
  public static extern IntPtr Media_XScale(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_YPosition___")]
  public static extern IntPtr Media_YPosition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_YRotation___")]
  public static extern IntPtr Media_YRotation(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_YScale___")]
  public static extern IntPtr Media_YScale(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_ZPosition___")]
  public static extern IntPtr Media_ZPosition(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_ZRotation___")]
  public static extern IntPtr Media_ZRotation(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Media_ZScale___")]
  public static extern IntPtr Media_ZScale(HandleRef jarg1);
  /// <summary>
  /// MetaBitmap mirrors Bitmap: Buffer returns an address, and pixel rows are Stride bytes apart.
  /// The dimensions exist both as GetX methods and as _get field accessors.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_Buffer___")]
  public static extern IntPtr MetaBitmap_Buffer(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_GetHeight___")]
  public static extern uint MetaBitmap_GetHeight(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_GetStride___")]
  public static extern int MetaBitmap_GetStride(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_GetWidth___")]
  public static extern uint MetaBitmap_GetWidth(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_Height_get___")]
  public static extern uint MetaBitmap_Height_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_Stride_get___")]
  public static extern int MetaBitmap_Stride_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_MetaBitmap_Width_get___")]
  public static extern uint MetaBitmap_Width_get(HandleRef jarg1);
  /// <summary>
  /// FrameAtTime takes its time as a double, unlike the long times used by the timeline entry
  /// points, so a long time value has to be converted before this call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectFrameGrabber_FrameAtTime___")]
  public static extern IntPtr ProjectFrameGrabber_FrameAtTime(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectFrameGrabber_GetRenderOptions___")]
  public static extern IntPtr ProjectFrameGrabber_GetRenderOptions(HandleRef jarg1);
  /// <summary>
  /// Every ProjectInternal export takes the project handle first. The exports that produce objects,
  /// such as the Create family, Clone, Timeline and Tracks, return raw pointers for the caller to
  /// wrap.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_AreRemixCalloutsEnabled___")]
  public static extern bool ProjectInternal_AreRemixCalloutsEnabled(HandleRef jarg1);
  /// <summary>
  /// Beginning and ending automatic command combining are separate exports, and the End export
  /// comes in two forms, with an extra handle and without one. ReinitAutoCommandCombining and
  /// CombineLastCommands sit alongside them, and their signatures impose no order among these
  /// calls.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_BeginAutoCommandCombining___")]
  public static extern void ProjectInternal_BeginAutoCommandCombining(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CanLoadSource___")]
  public static extern bool ProjectInternal_CanLoadSource(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CanvasHeight_get___")]
  public static extern double ProjectInternal_CanvasHeight_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CanvasHeight_set___")]
  public static extern void ProjectInternal_CanvasHeight_set(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CanvasWidth_get___")]
  public static extern double ProjectInternal_CanvasWidth_get(HandleRef jarg1);
  /// <summary>
  /// CanvasWidth and CanvasHeight are doubles, reachable both as fields and through the GetCanvas
  /// and SetCanvas methods.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CanvasWidth_set___")]
  public static extern void ProjectInternal_CanvasWidth_set(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Clone___")]
  public static extern IntPtr ProjectInternal_Clone(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CombineLastCommands___")]
  public static extern void ProjectInternal_CombineLastCommands(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CommandExecutor___")]
  public static extern IntPtr ProjectInternal_CommandExecutor(HandleRef jarg1);
  /// <summary>
  /// The source-range creators take a string and two longs, and pass all three unchanged.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateAMFileSourceRange___")]
  public static extern IntPtr ProjectInternal_CreateAMFileSourceRange(HandleRef jarg1, string jarg2, long jarg3, long jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateAMFileWithString___")]
  public static extern IntPtr ProjectInternal_CreateAMFileWithString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateAudioMediaFromFile___")]
  public static extern IntPtr ProjectInternal_CreateAudioMediaFromFile(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateBehaviorEffect___")]
  public static extern IntPtr ProjectInternal_CreateBehaviorEffect(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateCalloutFromJson___")]
  public static extern IntPtr ProjectInternal_CreateCalloutFromJson(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateCalloutFromJsonWithDuration___")]
  public static extern IntPtr ProjectInternal_CreateCalloutFromJsonWithDuration(HandleRef jarg1, string jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateCalloutWithVectorNode___")]
  public static extern IntPtr ProjectInternal_CreateCalloutWithVectorNode(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateCenterBehavior___")]
  public static extern IntPtr ProjectInternal_CreateCenterBehavior(HandleRef jarg1, int jarg2);
  /// <summary>
  /// Takes three handles besides the project, and each null proxy among them reaches native code as
  /// a zero pointer.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateCustomBehaviorEffect___")]
  public static extern IntPtr ProjectInternal_CreateCustomBehaviorEffect(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3, HandleRef jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateEdgeBehavior___")]
  public static extern IntPtr ProjectInternal_CreateEdgeBehavior(HandleRef jarg1, double jarg2, int jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateEffect___")]
  public static extern IntPtr ProjectInternal_CreateEffect(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateEffectWithString___")]
  public static extern IntPtr ProjectInternal_CreateEffectWithString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateGroup___")]
  public static extern IntPtr ProjectInternal_CreateGroup(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateGroupFromAssetProj___")]
  public static extern IntPtr ProjectInternal_CreateGroupFromAssetProj(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMedia___")]
  public static extern IntPtr ProjectInternal_CreateMedia(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediaFromFileAndTag___")]
  public static extern IntPtr ProjectInternal_CreateMediaFromFileAndTag(HandleRef jarg1, string jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediaFromFileAndTrack___")]
  public static extern IntPtr ProjectInternal_CreateMediaFromFileAndTrack(HandleRef jarg1, string jarg2, int jarg3);
  /// <summary>
  /// These two creators are static. They take no project handle, only a string, the other arguments
  /// and a command-executor handle, so they can be called without a ProjectInternal object.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediaFromFileAndTrackWithCommandExecutor___")]
  public static extern IntPtr ProjectInternal_CreateMediaFromFileAndTrackWithCommandExecutor(string jarg1, int jarg2, HandleRef jarg3, HandleRef jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediaWithCommandExecutor___")]
  public static extern IntPtr ProjectInternal_CreateMediaWithCommandExecutor(string jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediaWithString___")]
  public static extern IntPtr ProjectInternal_CreateMediaWithString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMedias___")]
  public static extern IntPtr ProjectInternal_CreateMedias(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateMediasWithString___")]
  public static extern IntPtr ProjectInternal_CreateMediasWithString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateNewMixer___")]
  public static extern IntPtr ProjectInternal_CreateNewMixer(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateNewTrack___")]
  public static extern IntPtr ProjectInternal_CreateNewTrack(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreatePlaceholder___")]
  public static extern IntPtr ProjectInternal_CreatePlaceholder(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreatePlaceholderWithSize___")]
  public static extern IntPtr ProjectInternal_CreatePlaceholderWithSize(HandleRef jarg1, long jarg2, float jarg3, float jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateProjectFromMedia___")]
  public static extern IntPtr ProjectInternal_CreateProjectFromMedia(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateRemixCallout___")]
  public static extern IntPtr ProjectInternal_CreateRemixCallout(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateRemixCalloutWithDuration___")]
  public static extern IntPtr ProjectInternal_CreateRemixCalloutWithDuration(HandleRef jarg1, string jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateRemixCalloutWithString___")]
  public static extern IntPtr ProjectInternal_CreateRemixCalloutWithString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateScreenIMFileFromSourceTrack___")]
  public static extern IntPtr ProjectInternal_CreateScreenIMFileFromSourceTrack(HandleRef jarg1, string jarg2, int jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateTransition___")]
  public static extern IntPtr ProjectInternal_CreateTransition(HandleRef jarg1, string jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateTransitionWithString___")]
  public static extern IntPtr ProjectInternal_CreateTransitionWithString(HandleRef jarg1, string jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVMFileSourceRange___")]
  public static extern IntPtr ProjectInternal_CreateVMFileSourceRange(HandleRef jarg1, string jarg2, long jarg3, long jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVMFileWithString___")]
  public static extern IntPtr ProjectInternal_CreateVMFileWithString(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Three forms of the same creator: (string, bool, string), (string, bool) and (string).
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVSTEffect__SWIG_0___")]
  public static extern IntPtr ProjectInternal_CreateVSTEffect__SWIG_0(HandleRef jarg1, string jarg2, bool jarg3, string jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVSTEffect__SWIG_1___")]
  public static extern IntPtr ProjectInternal_CreateVSTEffect__SWIG_1(HandleRef jarg1, string jarg2, bool jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVSTEffect__SWIG_2___")]
  public static extern IntPtr ProjectInternal_CreateVSTEffect__SWIG_2(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVectorNode___")]
  public static extern IntPtr ProjectInternal_CreateVectorNode(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_CreateVideoMediaFromFile___")]
  public static extern IntPtr ProjectInternal_CreateVideoMediaFromFile(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Static: reads a string from the native library with no project involved.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_DefaultProjectVersion___")]
  public static extern string ProjectInternal_DefaultProjectVersion();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_DeleteRange___")]
  public static extern void ProjectInternal_DeleteRange(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_DisableDynamicCaptionsTrack___")]
  public static extern void ProjectInternal_DisableDynamicCaptionsTrack(HandleRef jarg1);
  /// <summary>
  /// DurationPerFrame returns an int while Duration returns a long, so C# arithmetic that mixes the
  /// two promotes to long.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_DurationPerFrame___")]
  public static extern int ProjectInternal_DurationPerFrame(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Duration_get___")]
  public static extern long ProjectInternal_Duration_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_EditFPS_get___")]
  public static extern int ProjectInternal_EditFPS_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_EditRate___")]
  public static extern IntPtr ProjectInternal_EditRate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_EnableDynamicCaptionsTrack___")]
  public static extern void ProjectInternal_EnableDynamicCaptionsTrack(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_EndAutoCommandCombining__SWIG_0___")]
  public static extern void ProjectInternal_EndAutoCommandCombining__SWIG_0(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_EndAutoCommandCombining__SWIG_1___")]
  public static extern void ProjectInternal_EndAutoCommandCombining__SWIG_1(HandleRef jarg1);
  /// <summary>
  /// Runs a JSON string of commands and reports the outcome as a BOOL-marshaled bool. A false
  /// result doesn't throw by itself, whereas an error raised through the callbacks does once the
  /// proxy checks Pending.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ExecuteCommandsJSONString___")]
  public static extern bool ProjectInternal_ExecuteCommandsJSONString(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FindMediaWithMetaDataAttributeKey___")]
  public static extern IntPtr ProjectInternal_FindMediaWithMetaDataAttributeKey(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FindMediaWithStringMetaDataAttributeKey___")]
  public static extern IntPtr ProjectInternal_FindMediaWithStringMetaDataAttributeKey(HandleRef jarg1, string jarg2, string jarg3);
  /// <summary>
  /// The FromJSON family is static and returns a raw project pointer. It has four names with three
  /// forms each: (string, string, bool), (string, string) and (string).
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFileWithString__SWIG_0___")]
  public static extern IntPtr ProjectInternal_FromJSONFileWithString__SWIG_0(string jarg1, string jarg2, bool jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFileWithString__SWIG_1___")]
  public static extern IntPtr ProjectInternal_FromJSONFileWithString__SWIG_1(string jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFileWithString__SWIG_2___")]
  public static extern IntPtr ProjectInternal_FromJSONFileWithString__SWIG_2(string jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFile__SWIG_0___")]
  public static extern IntPtr ProjectInternal_FromJSONFile__SWIG_0(string jarg1, string jarg2, bool jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFile__SWIG_1___")]
  public static extern IntPtr ProjectInternal_FromJSONFile__SWIG_1(string jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONFile__SWIG_2___")]
  public static extern IntPtr ProjectInternal_FromJSONFile__SWIG_2(string jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONWithString__SWIG_0___")]
  public static extern IntPtr ProjectInternal_FromJSONWithString__SWIG_0(string jarg1, string jarg2, bool jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONWithString__SWIG_1___")]
  public static extern IntPtr ProjectInternal_FromJSONWithString__SWIG_1(string jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSONWithString__SWIG_2___")]
  public static extern IntPtr ProjectInternal_FromJSONWithString__SWIG_2(string jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSON__SWIG_0___")]
  public static extern IntPtr ProjectInternal_FromJSON__SWIG_0(string jarg1, string jarg2, bool jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSON__SWIG_1___")]
  public static extern IntPtr ProjectInternal_FromJSON__SWIG_1(string jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_FromJSON__SWIG_2___")]
  public static extern IntPtr ProjectInternal_FromJSON__SWIG_2(string jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetAllowSubFrameEditing___")]
  public static extern bool ProjectInternal_GetAllowSubFrameEditing(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetAudioFormatSampleRate___")]
  public static extern int ProjectInternal_GetAudioFormatSampleRate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetCanvasColor___")]
  public static extern IntPtr ProjectInternal_GetCanvasColor(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetCanvasHeight___")]
  public static extern double ProjectInternal_GetCanvasHeight(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetCanvasWidth___")]
  public static extern double ProjectInternal_GetCanvasWidth(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetDuration___")]
  public static extern long ProjectInternal_GetDuration(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetEditFPS___")]
  public static extern int ProjectInternal_GetEditFPS(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetGain___")]
  public static extern double ProjectInternal_GetGain(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetID___")]
  public static extern string ProjectInternal_GetID(HandleRef jarg1);
  /// <summary>
  /// Sources are reached by int index, with NumberOfSources giving the count. Nothing on the
  /// managed side checks the index before the call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetSourceAtIndex___")]
  public static extern string ProjectInternal_GetSourceAtIndex(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_GetVideoFormatFrameRate___")]
  public static extern int ProjectInternal_GetVideoFormatFrameRate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_HasAudio___")]
  public static extern bool ProjectInternal_HasAudio(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_HasVisualInRange___")]
  public static extern bool ProjectInternal_HasVisualInRange(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_HasVisualMediaNoPlaceholders___")]
  public static extern bool ProjectInternal_HasVisualMediaNoPlaceholders(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_IsValid___")]
  public static extern bool ProjectInternal_IsValid(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_MetaDataValue___")]
  public static extern string ProjectInternal_MetaDataValue(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Mixer___")]
  public static extern IntPtr ProjectInternal_Mixer(HandleRef jarg1);
  /// <summary>
  /// MoveTrackUp and MoveTrackDown take the track by handle and return a BOOL-marshaled result.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_MoveTrackDown___")]
  public static extern bool ProjectInternal_MoveTrackDown(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_MoveTrackUp___")]
  public static extern bool ProjectInternal_MoveTrackUp(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Static: creates a project from a single string without any existing handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_NewWithNoCommands___")]
  public static extern IntPtr ProjectInternal_NewWithNoCommands(string jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Noop___")]
  public static extern void ProjectInternal_Noop(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_NumberOfMedias___")]
  public static extern int ProjectInternal_NumberOfMedias(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_NumberOfSources___")]
  public static extern int ProjectInternal_NumberOfSources(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_NumberOfTracks___")]
  public static extern int ProjectInternal_NumberOfTracks(HandleRef jarg1);
  /// <summary>
  /// Undo and Redo act on the project, UndoCount and RedoCount return int, and SetUndoLimit takes
  /// an int.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Redo___")]
  public static extern void ProjectInternal_Redo(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RedoCount___")]
  public static extern int ProjectInternal_RedoCount(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ReinitAutoCommandCombining___")]
  public static extern void ProjectInternal_ReinitAutoCommandCombining(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RemoveMetaData___")]
  public static extern void ProjectInternal_RemoveMetaData(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RemoveTrack___")]
  public static extern void ProjectInternal_RemoveTrack(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RemoveTrackAtIndex___")]
  public static extern void ProjectInternal_RemoveTrackAtIndex(HandleRef jarg1, int jarg2);
  /// <summary>
  /// RippleDelete and RippleDeleteAndStitch exist both on the project and on Track, and each takes
  /// two longs.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RippleDelete___")]
  public static extern void ProjectInternal_RippleDelete(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_RippleDeleteAndStitch___")]
  public static extern void ProjectInternal_RippleDeleteAndStitch(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SWIGUpcast___")]
  public static extern IntPtr ProjectInternal_SWIGUpcast(IntPtr jarg1);
  /// <summary>
  /// Each save export comes in two forms, one taking two strings and one taking a single string.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SaveBackwardCompatibleProject__SWIG_0___")]
  public static extern void ProjectInternal_SaveBackwardCompatibleProject__SWIG_0(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SaveBackwardCompatibleProject__SWIG_1___")]
  public static extern void ProjectInternal_SaveBackwardCompatibleProject__SWIG_1(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Save__SWIG_0___")]
  public static extern void ProjectInternal_Save__SWIG_0(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Save__SWIG_1___")]
  public static extern void ProjectInternal_Save__SWIG_1(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SeparateAudioVideo___")]
  public static extern bool ProjectInternal_SeparateAudioVideo(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetAllowSubFrameEditing___")]
  public static extern void ProjectInternal_SetAllowSubFrameEditing(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetAudioFormatSampleRate___")]
  public static extern void ProjectInternal_SetAudioFormatSampleRate(HandleRef jarg1, int jarg2);
  /// <summary>
  /// SetAuthorVersionInfo takes either three strings or a single handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetAuthorVersionInfo__SWIG_0___")]
  public static extern void ProjectInternal_SetAuthorVersionInfo__SWIG_0(HandleRef jarg1, string jarg2, string jarg3, string jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetAuthorVersionInfo__SWIG_1___")]
  public static extern void ProjectInternal_SetAuthorVersionInfo__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetCanvasColor___")]
  public static extern void ProjectInternal_SetCanvasColor(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// The canvas colour goes in as four separate ints, whereas SetCanvasColor takes a colour object
  /// by handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetCanvasColorRGBA___")]
  public static extern void ProjectInternal_SetCanvasColorRGBA(HandleRef jarg1, int jarg2, int jarg3, int jarg4, int jarg5);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetCanvasHeight___")]
  public static extern void ProjectInternal_SetCanvasHeight(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetCanvasWidth___")]
  public static extern void ProjectInternal_SetCanvasWidth(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetGain___")]
  public static extern void ProjectInternal_SetGain(HandleRef jarg1, double jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetMetaDataValue___")]
  public static extern void ProjectInternal_SetMetaDataValue(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetUndoLimit___")]
  public static extern void ProjectInternal_SetUndoLimit(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SetVideoFormatFrameRate___")]
  public static extern void ProjectInternal_SetVideoFormatFrameRate(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_SourceFiles___")]
  public static extern IntPtr ProjectInternal_SourceFiles(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Sources___")]
  public static extern IntPtr ProjectInternal_Sources(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ThreadSafe___")]
  public static extern IntPtr ProjectInternal_ThreadSafe(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Timeline___")]
  public static extern IntPtr ProjectInternal_Timeline(HandleRef jarg1);
  /// <summary>
  /// The serializers return a managed string whose native buffer the marshaler frees. Each has
  /// forms with two, one or no string arguments besides the handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToBackwardCompatibleJSON__SWIG_0___")]
  public static extern string ProjectInternal_ToBackwardCompatibleJSON__SWIG_0(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToBackwardCompatibleJSON__SWIG_1___")]
  public static extern string ProjectInternal_ToBackwardCompatibleJSON__SWIG_1(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSONWithRelativePath__SWIG_0___")]
  public static extern string ProjectInternal_ToJSONWithRelativePath__SWIG_0(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSONWithRelativePath__SWIG_1___")]
  public static extern string ProjectInternal_ToJSONWithRelativePath__SWIG_1(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSONWithRelativePath__SWIG_2___")]
  public static extern string ProjectInternal_ToJSONWithRelativePath__SWIG_2(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSON__SWIG_0___")]
  public static extern string ProjectInternal_ToJSON__SWIG_0(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSON__SWIG_1___")]
  public static extern string ProjectInternal_ToJSON__SWIG_1(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_ToJSON__SWIG_2___")]
  public static extern string ProjectInternal_ToJSON__SWIG_2(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Toc___")]
  public static extern IntPtr ProjectInternal_Toc(HandleRef jarg1);
  /// <summary>
  /// Tracks are reached one by one through an int index, with NumberOfTracks giving the count, or
  /// all at once through Tracks.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_TrackAtIndex___")]
  public static extern IntPtr ProjectInternal_TrackAtIndex(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Tracks___")]
  public static extern IntPtr ProjectInternal_Tracks(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_Undo___")]
  public static extern void ProjectInternal_Undo(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_UndoCount___")]
  public static extern int ProjectInternal_UndoCount(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_UnloadUnusedSources___")]
  public static extern void ProjectInternal_UnloadUnusedSources(HandleRef jarg1);
  /// <summary>
  /// Takes two strings and returns a BOOL-marshaled result.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_UpdateSourcePath___")]
  public static extern bool ProjectInternal_UpdateSourcePath(HandleRef jarg1, string jarg2, string jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_ProjectInternal_UpgradeMediaVolumePointsToTrack___")]
  public static extern void ProjectInternal_UpgradeMediaVolumePointsToTrack(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Project has its own IsValid and SWIGUpcast exports, separate from the ProjectInternal entries.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Project_IsValid___")]
  public static extern bool Project_IsValid(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Project_SWIGUpcast___")]
  public static extern IntPtr Project_SWIGUpcast(IntPtr jarg1);
  /// <summary>
  /// RenderOptions exposes GpuName, RendererBackEnd and ShouldRenderCaptions as _get/_set field
  /// accessors, and the backend crosses as an int.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_GpuName_get___")]
  public static extern string RenderOptions_GpuName_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_GpuName_set___")]
  public static extern void RenderOptions_GpuName_set(HandleRef jarg1, string jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_RendererBackEnd_get___")]
  public static extern int RenderOptions_RendererBackEnd_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_RendererBackEnd_set___")]
  public static extern void RenderOptions_RendererBackEnd_set(HandleRef jarg1, int jarg2);
  /// <summary>
  /// These two exports attach the objects built by ClientResourcePaths and
  /// LocalizedResourceProvider to a RenderOptions object by handle. The HandleRef keeps each proxy
  /// alive only during the call, and Dispose on those proxies deletes their native objects whenever
  /// they own them. The proxies' lifetimes therefore have to be planned together with the
  /// RenderOptions that refers to them.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_SetClientResourcePaths___")]
  public static extern void RenderOptions_SetClientResourcePaths(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_SetLocalizedResourceProvider___")]
  public static extern void RenderOptions_SetLocalizedResourceProvider(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_ShouldRenderCaptions_get___")]
  public static extern bool RenderOptions_ShouldRenderCaptions_get(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_RenderOptions_ShouldRenderCaptions_set___")]
  public static extern void RenderOptions_ShouldRenderCaptions_set(HandleRef jarg1, bool jarg2);
  /// <summary>
  /// InvalidStateInfo is static and takes no handle, while IsValid takes one.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleObject_InvalidStateInfo___")]
  public static extern string SimpleObject_InvalidStateInfo();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleObject_IsValid___")]
  public static extern bool SimpleObject_IsValid(HandleRef jarg1);
  /// <summary>
  /// Playback calls take the preview handle. Audio rendering callbacks are added and removed by
  /// handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_AddAudioRenderingCallback___")]
  public static extern void SimplePreview_AddAudioRenderingCallback(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// CurrentTime comes in two forms, with an extra handle argument and without one, and both return
  /// a long time.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_CurrentTime__SWIG_0___")]
  public static extern long SimplePreview_CurrentTime__SWIG_0(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_CurrentTime__SWIG_1___")]
  public static extern long SimplePreview_CurrentTime__SWIG_1(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_GetPlaybackDriver___")]
  public static extern IntPtr SimplePreview_GetPlaybackDriver(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_IsPlaying___")]
  public static extern bool SimplePreview_IsPlaying(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_Pause___")]
  public static extern void SimplePreview_Pause(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_Play___")]
  public static extern void SimplePreview_Play(HandleRef jarg1);
  /// <summary>
  /// PlayRange and PlayRangeLooped take the range as two longs, while SeekTo takes a single long.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_PlayRange___")]
  public static extern void SimplePreview_PlayRange(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_PlayRangeLooped___")]
  public static extern void SimplePreview_PlayRangeLooped(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_RemoveAudioRenderingCallback___")]
  public static extern void SimplePreview_RemoveAudioRenderingCallback(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_SeekTo___")]
  public static extern void SimplePreview_SeekTo(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimplePreview_SimpleVSTLibrary___")]
  public static extern IntPtr SimplePreview_SimpleVSTLibrary(HandleRef jarg1);
  /// <summary>
  /// Values cross as one long per time, both when setting and when reading.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleRationalParameter_IsValid___")]
  public static extern bool SimpleRationalParameter_IsValid(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleRationalParameter_ParameterTypeAsString___")]
  public static extern string SimpleRationalParameter_ParameterTypeAsString();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleRationalParameter_SWIGUpcast___")]
  public static extern IntPtr SimpleRationalParameter_SWIGUpcast(IntPtr jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleRationalParameter_SetValueAtTime___")]
  public static extern void SimpleRationalParameter_SetValueAtTime(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_SimpleRationalParameter_ValueAtTime___")]
  public static extern long SimpleRationalParameter_ValueAtTime(HandleRef jarg1, long jarg2);
  /// <summary>
  /// Appends one string to the native vector. Apart from new_ and delete_, this is the only
  /// String_Vector export declared here.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_String_Vector_Add___")]
  public static extern void String_Vector_Add(HandleRef jarg1, string jarg2);
  /// <summary>
  /// Every Track export takes the track handle first. Depending on the export, a range is passed
  /// either as two longs or as a range object by handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_AddEffect___")]
  public static extern void Track_AddEffect(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_AddMediaAtTime___")]
  public static extern void Track_AddMediaAtTime(HandleRef jarg1, long jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_AsAudiateTrack___")]
  public static extern IntPtr Track_AsAudiateTrack(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Clipboard___")]
  public static extern IntPtr Track_Clipboard(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Copy___")]
  public static extern void Track_Copy(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_DeleteRange___")]
  public static extern void Track_DeleteRange(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_EditFPS___")]
  public static extern int Track_EditFPS(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_EditRate___")]
  public static extern IntPtr Track_EditRate(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Effects___")]
  public static extern IntPtr Track_Effects(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_EndTime___")]
  public static extern long Track_EndTime(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_GetName___")]
  public static extern string Track_GetName(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_HasMediaAtTime___")]
  public static extern bool Track_HasMediaAtTime(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_IsAudible___")]
  public static extern bool Track_IsAudible(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_IsHidden___")]
  public static extern bool Track_IsHidden(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_IsLocked___")]
  public static extern bool Track_IsLocked(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_IsMagnetic___")]
  public static extern bool Track_IsMagnetic(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_IsValid___")]
  public static extern bool Track_IsValid(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_MediaAtTime___")]
  public static extern IntPtr Track_MediaAtTime(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_MediaVector___")]
  public static extern IntPtr Track_MediaVector(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_MediasIntersectingRange___")]
  public static extern IntPtr Track_MediasIntersectingRange(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Copy takes two longs and Paste takes one long, while Clipboard returns a raw pointer.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Paste___")]
  public static extern void Track_Paste(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RemoveAllMedia___")]
  public static extern void Track_RemoveAllMedia(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RemoveEffect___")]
  public static extern void Track_RemoveEffect(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// For RestoreAudioRange, SetVolumeInRange and SilenceRange alike, the _SWIG_0 form carries an
  /// extra trailing long that the _SWIG_1 form leaves out.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RestoreAudioRange__SWIG_0___")]
  public static extern void Track_RestoreAudioRange__SWIG_0(HandleRef jarg1, HandleRef jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RestoreAudioRange__SWIG_1___")]
  public static extern void Track_RestoreAudioRange__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RippleDelete___")]
  public static extern void Track_RippleDelete(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RippleDeleteAndStitch___")]
  public static extern void Track_RippleDeleteAndStitch(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RippleInsert___")]
  public static extern void Track_RippleInsert(HandleRef jarg1, long jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_RippleMove___")]
  public static extern void Track_RippleMove(HandleRef jarg1, long jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SWIGUpcast___")]
  public static extern IntPtr Track_SWIGUpcast(IntPtr jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetHidden___")]
  public static extern void Track_SetHidden(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetLocked___")]
  public static extern void Track_SetLocked(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetMagnetic___")]
  public static extern void Track_SetMagnetic(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetMuted___")]
  public static extern void Track_SetMuted(HandleRef jarg1, bool jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetName___")]
  public static extern void Track_SetName(HandleRef jarg1, string jarg2);
  /// <summary>
  /// The track matte mode crosses as a plain int in both directions.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetTrackMatteMode___")]
  public static extern void Track_SetTrackMatteMode(HandleRef jarg1, int jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetVolumeInRange__SWIG_0___")]
  public static extern void Track_SetVolumeInRange__SWIG_0(HandleRef jarg1, HandleRef jarg2, double jarg3, long jarg4);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SetVolumeInRange__SWIG_1___")]
  public static extern void Track_SetVolumeInRange__SWIG_1(HandleRef jarg1, HandleRef jarg2, double jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SilenceRange__SWIG_0___")]
  public static extern void Track_SilenceRange__SWIG_0(HandleRef jarg1, HandleRef jarg2, long jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SilenceRange__SWIG_1___")]
  public static extern void Track_SilenceRange__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_SilencedRanges___")]
  public static extern IntPtr Track_SilencedRanges(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Split___")]
  public static extern void Track_Split(HandleRef jarg1, long jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_StitchMedia___")]
  public static extern IntPtr Track_StitchMedia(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_TrackMatteMode___")]
  public static extern int Track_TrackMatteMode(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Transcription___")]
  public static extern IntPtr Track_Transcription(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_Track_Volume___")]
  public static extern IntPtr Track_Volume(HandleRef jarg1);
  /// <summary>
  /// The delete_ functions free native objects, and they sort after every capitalized name because
  /// these entries are in ordinal order. Each proxy calls its own delete_ from Dispose only while
  /// it owns the object, and then zeroes its handle. Calling one on a pointer the managed side
  /// doesn't own, or twice on the same pointer, frees memory that something else may still use.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_AIExporterSettings___")]
  public static extern void delete_AIExporterSettings(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_AccessTokenProviderBridge___")]
  public static extern void delete_AccessTokenProviderBridge(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_AnimationDoubleParameter___")]
  public static extern void delete_AnimationDoubleParameter(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_AudioExporterSettings___")]
  public static extern void delete_AudioExporterSettings(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_Bitmap___")]
  public static extern void delete_Bitmap(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_CAIAudiateToCamtasiaAdaptivePayload___")]
  public static extern void delete_CAIAudiateToCamtasiaAdaptivePayload(HandleRef jarg1);
  /// <summary>
  /// Called by ClientResourcePaths.Dispose, under the proxy's lock and after swigCMemOwn has been
  /// cleared.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_ClientResourcePaths___")]
  public static extern void delete_ClientResourcePaths(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_Effect___")]
  public static extern void delete_Effect(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_IC2PAAccessTokenProvider___")]
  public static extern void delete_IC2PAAccessTokenProvider(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_ImageLoader___")]
  public static extern void delete_ImageLoader(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_ImageLoaderFactory___")]
  public static extern void delete_ImageLoaderFactory(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_LeftStringParameter___")]
  public static extern void delete_LeftStringParameter(HandleRef jarg1);
  /// <summary>
  /// Called by LocalizedResourceProvider.Dispose in the same way.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_LocalizedResourceProvider___")]
  public static extern void delete_LocalizedResourceProvider(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_MP4ExporterSettings___")]
  public static extern void delete_MP4ExporterSettings(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_MP4Transcoder___")]
  public static extern void delete_MP4Transcoder(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_Media___")]
  public static extern void delete_Media(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_MediaVector___")]
  public static extern void delete_MediaVector(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_MetaBitmap___")]
  public static extern void delete_MetaBitmap(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_Project___")]
  public static extern void delete_Project(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_ProjectFrameGrabber___")]
  public static extern void delete_ProjectFrameGrabber(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_ProjectInternal___")]
  public static extern void delete_ProjectInternal(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_RenderOptions___")]
  public static extern void delete_RenderOptions(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_SimpleObject___")]
  public static extern void delete_SimpleObject(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_SimplePreview___")]
  public static extern void delete_SimplePreview(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_SimpleRationalParameter___")]
  public static extern void delete_SimpleRationalParameter(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_SimpleVSTLibrary___")]
  public static extern void delete_SimpleVSTLibrary(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_String_Vector___")]
  public static extern void delete_String_Vector(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_Track___")]
  public static extern void delete_Track(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_delete_TrackVector___")]
  public static extern void delete_TrackVector(HandleRef jarg1);
  /// <summary>
  /// The new_ functions create native objects and return raw pointers. The public proxy
  /// constructors pass the result on with ownership set to true, as ClientResourcePaths() does,
  /// which makes the proxy responsible for the matching delete_ call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_AIExporterSettings___")]
  public static extern IntPtr new_AIExporterSettings();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_AccessTokenProviderBridge___")]
  public static extern IntPtr new_AccessTokenProviderBridge();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_AudioExporterSettings___")]
  public static extern IntPtr new_AudioExporterSettings();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_CAIAudiateToCamtasiaAdaptivePayload___")]
  public static extern IntPtr new_CAIAudiateToCamtasiaAdaptivePayload();
  /// <summary>
  /// Used by the public ClientResourcePaths constructor. An error during creation is left pending
  /// and is thrown by that constructor.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ClientResourcePaths___")]
  public static extern IntPtr new_ClientResourcePaths();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_IC2PAAccessTokenProvider___")]
  public static extern IntPtr new_IC2PAAccessTokenProvider();
  /// <summary>
  /// Unlike most new_ functions, which take nothing, this one takes a handle.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ImageLoader___")]
  public static extern IntPtr new_ImageLoader(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ImageLoaderFactory___")]
  public static extern IntPtr new_ImageLoaderFactory();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_LeftStringParameter__SWIG_0___")]
  public static extern IntPtr new_LeftStringParameter__SWIG_0();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_LeftStringParameter__SWIG_1___")]
  public static extern IntPtr new_LeftStringParameter__SWIG_1(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_LocalizedResourceProvider___")]
  public static extern IntPtr new_LocalizedResourceProvider();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_MP4ExporterSettings___")]
  public static extern IntPtr new_MP4ExporterSettings();
  /// <summary>
  /// Takes two strings and a handle. The default marshaling copies the strings into native buffers
  /// that last only for the call.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_MP4Transcoder___")]
  public static extern IntPtr new_MP4Transcoder(string jarg1, string jarg2, HandleRef jarg3);
  /// <summary>
  /// Media, MetaBitmap, ProjectFrameGrabber, ProjectInternal, Project, SimplePreview and Track each
  /// have several constructor exports, one per native constructor signature, numbered _SWIG_0,
  /// _SWIG_1 and so on.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Media__SWIG_0___")]
  public static extern IntPtr new_Media__SWIG_0();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Media__SWIG_1___")]
  public static extern IntPtr new_Media__SWIG_1(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_MetaBitmap__SWIG_0___")]
  public static extern IntPtr new_MetaBitmap__SWIG_0();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_MetaBitmap__SWIG_1___")]
  public static extern IntPtr new_MetaBitmap__SWIG_1(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectFrameGrabber__SWIG_0___")]
  public static extern IntPtr new_ProjectFrameGrabber__SWIG_0(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectFrameGrabber__SWIG_1___")]
  public static extern IntPtr new_ProjectFrameGrabber__SWIG_1(HandleRef jarg1);
  /// <summary>
  /// Four ProjectInternal constructors take no argument, one handle, one int and another handle.
  /// _SWIG_1 and _SWIG_3 have the same managed signature, so only the entry point tells them apart.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectInternal__SWIG_0___")]
  public static extern IntPtr new_ProjectInternal__SWIG_0();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectInternal__SWIG_1___")]
  public static extern IntPtr new_ProjectInternal__SWIG_1(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectInternal__SWIG_2___")]
  public static extern IntPtr new_ProjectInternal__SWIG_2(int jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_ProjectInternal__SWIG_3___")]
  public static extern IntPtr new_ProjectInternal__SWIG_3(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Project__SWIG_0___")]
  public static extern IntPtr new_Project__SWIG_0();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Project__SWIG_1___")]
  public static extern IntPtr new_Project__SWIG_1(int jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Project__SWIG_2___")]
  public static extern IntPtr new_Project__SWIG_2(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_RenderOptions___")]
  public static extern IntPtr new_RenderOptions();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_SimplePreview__SWIG_0___")]
  public static extern IntPtr new_SimplePreview__SWIG_0(HandleRef jarg1, HandleRef jarg2);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_SimplePreview__SWIG_1___")]
  public static extern IntPtr new_SimplePreview__SWIG_1(HandleRef jarg1);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_SimpleRationalParameter___")]
  public static extern IntPtr new_SimpleRationalParameter(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_SimpleVSTLibrary___")]
  public static extern IntPtr new_SimpleVSTLibrary(string jarg1);
  /// <summary>
  /// Creates the vector that String_Vector_Add fills and that the ClientResourcePaths folder
  /// setters take.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_String_Vector___")]
  public static extern IntPtr new_String_Vector();
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Track__SWIG_0___")]
  public static extern IntPtr new_Track__SWIG_0();
  /// <summary>
  /// Track's constructor with three handles. Like every new_ export, its result stays a raw pointer
  /// until a proxy takes it over.
  /// </summary>
  [DllImport("LumaSWIGWrapper", EntryPoint="CSharp_ObsaDexfLuma_new_Track__SWIG_1___")]
  public static extern IntPtr new_Track__SWIG_1(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
}

}
