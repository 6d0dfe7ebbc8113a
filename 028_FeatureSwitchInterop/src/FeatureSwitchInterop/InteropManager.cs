/*
 * Forwards feature-switch update notifications to a replaceable managed delegate. The constructor
 * wraps FeatureSwitchUpdateCallback in a callback delegate, stores it in m_Callback and holds it
 * with a GCHandle. When that callback runs, it invokes m_FeatureSwitchUpdatedDelegate if one is
 * set. Dispose frees the handles and releases the native object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FeatureSwitchInterop
{
    public class InteropManager : IDisposable
    {
        public FeatureSwitchUpdatedDelegate m_FeatureSwitchUpdatedDelegate;
        public FeatureSwitchUpdatedCallback m_Callback;

        unsafe InteropManagerImpl* m_InteropManagerImpl;
        /// <summary>
        /// Created in SetupCallback. Its handles keep callback delegates reachable until
        /// ReleaseNativeResources frees them.
        /// </summary>
        IList<GCHandle> _GCHandleList;

        public InteropManager()
        {
            SetupCallback();
        }

        private unsafe void ReleaseNativeResources()
        {
            // Each handle in the list is freed once here, and the list is emptied so a second call
            // frees nothing again.
            for (int i = 0; i < _GCHandleList.Count; i++)
            {
                GCHandle gchandle = _GCHandleList[i];
                gchandle.Free();
            }
            _GCHandleList.Clear();

            InteropManagerImpl* interopManagerImpl = m_InteropManagerImpl;
            if (interopManagerImpl != null)
            {
                // Release is called on the object before its memory is deleted, and the field is
                // then nulled so a repeat call skips this block.
                interopManagerImpl->Release();
                Module1.delete((void*)interopManagerImpl, 12u);
            }
            m_InteropManagerImpl = null;
        }

        public void FeatureSwitchUpdateCallback()
        {
            // Copying the field to a local first means a change to it between the null check and
            // the call cannot cause a null invocation.
            var featureSwitchUpdateDelegate = m_FeatureSwitchUpdatedDelegate;
            if(featureSwitchUpdateDelegate != null)
            {
                featureSwitchUpdateDelegate();
            }
        }

        private void SetupCallback()
        {
            _GCHandleList = new List<GCHandle>();
            FeatureSwitchUpdatedCallback featureSwitchUpdatedCallback = new FeatureSwitchUpdatedCallback(FeatureSwitchUpdateCallback);
            m_Callback = featureSwitchUpdatedCallback;
            // The handle keeps this delegate alive even if the public m_Callback field is later
            // overwritten.
            GCHandle gchandle = GCHandle.Alloc(featureSwitchUpdatedCallback);
            _GCHandleList.Add(gchandle);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false, nothing is released.
            if (disposing)
            {
                ReleaseNativeResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
