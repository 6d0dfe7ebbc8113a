/*
 * Wraps a native feature-switch API. The constructor registers the app, and feature calls pass
 * straight through. RegisterForUpdates subscribes a managed callback that re-raises native
 * notifications as FeatureSwitchesUpdated. At most one native observer handle is held at a time.
 * Explicit disposal or the finalizer unregisters that observer and cleans up the native API, after
 * which the public methods throw ObjectDisposedException.
 */
using System;

namespace WPFFeatureSwitching
{
    public class FeatureSwitchInteropManager : IFeatureSwitchInteropManager, IDisposable
    {
        private IntPtr _observerHandle = IntPtr.Zero;
        private bool _disposed = false;
        /// <summary>
        /// Created once in the constructor, so every RegisterForUpdates call hands the native side
        /// the same delegate instance.
        /// </summary>
        private FeatureSwitchNativeMethods.FeatureSwitchesUpdatedCallback _callback;

        public event EventHandler FeatureSwitchesUpdated;

        public FeatureSwitchInteropManager(string appName)
        {
            FeatureSwitchNativeMethods.FeatureSwitch_RegisterApp(appName);

            // Keep a reference to callback so it isn't GC'd
            _callback = OnFeatureSwitchesUpdated;
        }

        public void RegisterFeature(string featureName, bool enabled)
        {
            ThrowIfDisposed();
            FeatureSwitchNativeMethods.FeatureSwitch_RegisterFeature(featureName, enabled);
        }

        public bool IsFeatureEnabled(string featureName)
        {
            ThrowIfDisposed();
            return FeatureSwitchNativeMethods.FeatureSwitch_IsFeatureEnabled(featureName);
        }

        public void RegisterForUpdates()
        {
            ThrowIfDisposed();
            // An existing observer is unregistered first, so calling this twice leaves one
            // subscription, not two.
            if (_observerHandle != IntPtr.Zero)
            {
                UnregisterForUpdates();
            }

            _observerHandle = FeatureSwitchNativeMethods.FeatureSwitch_RegisterForUpdates(_callback);
        }

        public void UnregisterForUpdates()
        {
            ThrowIfDisposed();
            if (_observerHandle != IntPtr.Zero)
            {
                FeatureSwitchNativeMethods.FeatureSwitch_UnregisterForUpdates(_observerHandle);
                // Resetting the handle makes a repeated call, and a later Dispose, skip the native
                // unregister.
                _observerHandle = IntPtr.Zero;
            }
        }

        private void OnFeatureSwitchesUpdated()
        {
            // Raised directly inside the native callback, on whatever thread delivers it, with no
            // switch to another thread.
            FeatureSwitchesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing flag is not consulted: the explicit path and the finalizer path do the
        /// same unregister and cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (_observerHandle != IntPtr.Zero)
                {
                    // A failure here is swallowed so that FeatureSwitch_Cleanup and the _disposed
                    // flag are still reached.
                    try
                    {
                        FeatureSwitchNativeMethods.FeatureSwitch_UnregisterForUpdates(_observerHandle);
                        _observerHandle = IntPtr.Zero;
                    }
                    catch
                    {
                        // Swallow any exception
                    }
                }

                // Always clean up the API
                FeatureSwitchNativeMethods.FeatureSwitch_Cleanup();

                // Set last, so if FeatureSwitch_Cleanup throws, the object stays undisposed and a
                // later Dispose, or the finalizer, runs the cleanup again.
                _disposed = true;
            }
        }

        private void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(FeatureSwitchInteropManager));
            }
        }

        /// <summary>
        /// Runs only when Dispose did not finish, because a completed Dispose suppresses
        /// finalization.
        /// </summary>
        ~FeatureSwitchInteropManager()
        {
            Dispose(false);
        }
    }
}
