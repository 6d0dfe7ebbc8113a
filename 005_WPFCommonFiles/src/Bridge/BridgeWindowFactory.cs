/*
 * Builds the bridge window around the given view model, rejecting null with ArgumentNullException.
 */
using System;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Bridge
{
    public class BridgeWindowFactory : IBridgeWindowFactory
    {
        public IWindow CreateWindow(IBridgeViewModel bridgeViewModel)
        {
            if (bridgeViewModel == null)
            {
                throw new ArgumentNullException(nameof(bridgeViewModel));
            }

            // Each call creates a new RevWindow instance.
            return new RevWindow(bridgeViewModel);
        }
    }
}
