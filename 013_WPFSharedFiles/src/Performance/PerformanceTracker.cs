using EditionConstantsCS;
using System;
using System.Threading.Tasks;
using WPFSharedFiles.Registry;

// Application Performance Logging
namespace WPFSharedFiles.Performance
{
    /// <summary>
    /// Tracks and writes performance log entries.
    /// </summary>
    public static class PerformanceTracker
    {
        /// <summary>
        /// Static single writer instance for the process.
        /// </summary>
        private static readonly PerformanceLog _performanceLog = new PerformanceLog();
        /// <summary>
        /// A registry value of zero or an absent value disables tracking; any other number enables
        /// it.
        /// </summary>
        private const string PerformanceTrackingKey = "PerformanceTracking";
        /// <summary>
        /// Tracking stays off until Initialize is called with a registry manager that reports a
        /// non-zero value.
        /// </summary>
        public static bool IsTracking { get; private set; } = false;

        /// <summary>
        /// Initializes the PerformanceTracker and determines if tracking is enabled.
        /// </summary>
        /// <param name="registryManager">Registry for determining if tracking is enabled.</param>
        public static void Initialize(IRegistryManager registryManager)
        {
            if (registryManager == null)
            {
                // A null manager turns tracking off even if an earlier call had turned it on.
                IsTracking = false;
                return;
            }

            IsTracking = registryManager.ReadCurrentUserKey(RegistryKeyPathProvider.EditorRegKeyPath, PerformanceTrackingKey, 0) != 0;
        }

        /// <summary>
        /// Utility to track performance of synchronous operations.
        /// <br/>
        /// Writes log entries in CSV format to %LOCALAPPDATA%\ObsaDex\Logs\PerformanceLog.log.
        /// </summary>
        /// <param name="name">Name of the performance test/log entry. (e.g. ClipDB_GetFolderNamesByClipFolderId)</param>
        /// <param name="action">Synchronous action to perform</param>
        /// <param name="parameter">Optional parameter for logging.</param>
        public static void Track(string name, Action action, string parameter = "")
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // Whitespace-only names are rejected too, so every log row has a usable name.
                throw new ArgumentNullException(nameof(name));
            }

            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // When tracking is off, no Stopwatch or file access happens, so the only cost is the
            // flag check.
            if (!IsTracking)
            {
                // timing disabled — run action directly
                action();
                return;
            }

            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                action();
            }
            finally
            {
                // The timing is written from finally, so failed actions are logged as well, and
                // the exception still propagates afterwards.
                sw.Stop();
                _performanceLog.WriteResult(name, parameter, sw.Elapsed);
            }
        }

        /// <summary>
        /// Utility to track performance of asynchronous operations.
        /// <br/>
        /// Writes log entries in CSV format to %LOCALAPPDATA%\ObsaDex\Logs\PerformanceLog.log.
        /// </summary>
        /// <param name="name">Name of the performance test/log entry. (e.g. ClipDB_GetFolderNamesByClipFolderId)</param>
        /// <param name="func">Asynchronous action to perform</param>
        /// <param name="parameter">Optional parameter for logging.</param>
        public static async Task TrackAsync(string name, Func<Task> func, string parameter = "")
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (func == null)
            {
                throw new ArgumentNullException(nameof(func));
            }

            if (!IsTracking)
            {
                // timing disabled — run func directly
                await func();
                return;
            }

            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                await func();
            }
            finally
            {
                sw.Stop();
                // The elapsed time covers the whole await, including any time spent waiting, not
                // just CPU work.
                _performanceLog.WriteResult(name, parameter, sw.Elapsed);
            }
        }
    }
}
