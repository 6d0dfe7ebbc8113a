/*
 * Declares the cdecl entry points of CamtasiaAnalytics.dll, with string arguments marshalled as
 * UTF-8. The TrackAmplitude wrapper turns each key and string value into its own unmanaged UTF-8
 * buffer, passes arrays of those pointers to the native call and frees every buffer afterwards.
 * All four input arrays must hold at least propertyCount entries.
 */
using CamtasiaGeneration.Analytics;
using System;
using System.Runtime.InteropServices;

namespace CamtasiaRecorder.NativeMethods.AnalyticsInterop
{
    internal static class AnalyticsNativeMethods
    {
        private const string LibraryName = "CamtasiaAnalytics.dll";

        [DllImport(LibraryName,
            CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Unicode,
            BestFitMapping = false, ThrowOnUnmappableChar = true)]
        internal static extern void CamtasiaAnalytics_Initialize(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string productName
            );

        [DllImport(LibraryName,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CamtasiaAnalytics_Shutdown();

        [DllImport(LibraryName,
            CallingConvention = CallingConvention.Cdecl)]
        internal static extern void CamtasiaAnalytics_Track(
            AnalyticsCategoryTypes analyticsCategory,
            AnalyticsEventTypes analyticsEvent
            );

        /// <summary>
        /// EntryPoint binds this private pointer-based declaration to the exported name, so the
        /// public wrapper can keep that name while taking string arrays.
        /// </summary>
        [DllImport(LibraryName,
            CallingConvention = CallingConvention.Cdecl,
            EntryPoint = "CamtasiaAnalytics_TrackAmplitude",
            CharSet = CharSet.Unicode,
            BestFitMapping = false, ThrowOnUnmappableChar = true)]
        private static extern void CamtasiaAnalytics_TrackAmplitudeNative(
            [MarshalAs(UnmanagedType.LPUTF8Str)] string eventName,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt)] IntPtr[] propertyKeys,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] propertyValueType,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.SysInt)] IntPtr[] propertyValuesString,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] int[] propertyValuesInt,
            int propertyCount
            );

        internal static void CamtasiaAnalytics_TrackAmplitude(
            string eventName,
            string[] propertyKeys,
            int[] propertyValueType,
            string[] propertyValuesString,
            int[] propertyValuesInt,
            int propertyCount
            )
        {
            // Both handle arrays start as all IntPtr.Zero, so if a conversion throws partway
            // through, the finally block frees only the slots that were filled.
            var propertyKeysHandles = new IntPtr[propertyCount];
            var propertyValuesStringHandles = new IntPtr[propertyCount];

            try
            {
                for (int i = 0; i < propertyCount; ++i)
                {
                    propertyKeysHandles[i] = MarshalHelper.StringToUtf8(propertyKeys[i]);
                    propertyValuesStringHandles[i] = MarshalHelper.StringToUtf8(propertyValuesString[i]);
                }

                // The buffers are freed as soon as this call returns, so the native side may read
                // them only during the call.
                CamtasiaAnalytics_TrackAmplitudeNative(
                    eventName,
                    propertyKeysHandles,
                    propertyValueType,
                    propertyValuesStringHandles,
                    propertyValuesInt,
                    propertyCount
                    );
            }
            finally
            {
                // Buffers are released with FreeCoTaskMem, so MarshalHelper.StringToUtf8 must
                // allocate them from the COM task allocator.
                for (var i = 0; i < propertyCount; i++)
                {
                    if (propertyKeysHandles[i] != IntPtr.Zero)
                        Marshal.FreeCoTaskMem(propertyKeysHandles[i]);

                    if (propertyValuesStringHandles[i] != IntPtr.Zero)
                        Marshal.FreeCoTaskMem(propertyValuesStringHandles[i]);
                }
            }
        }
    }
}
