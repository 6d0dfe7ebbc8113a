/*
 * Tests the feature-switch interop manager. A callback from the native side must reach a
 * subscriber, and disposing the manager twice must not free a GC handle again.
 */
using System.Runtime.InteropServices;
using FeatureSwitchInterop;
using Xunit;

namespace UnitTests.FeatureSwitchInterop
{
    public class InteropManagerTests
    {
        [Fact]
        public void AnUpdateFromTheNativeSideReachesTheSubscriber()
        {
            using var manager = new InteropManager();
            // With no subscriber the update is dropped.
            manager.m_Callback();
            int updates = 0;
            manager.m_FeatureSwitchUpdatedDelegate += () => updates++;

            manager.m_Callback();

            // Only the call made after subscribing counts.
            Assert.Equal(1, updates);
        }

        [Fact]
        public void ASecondDisposeFreesNoHandleThatIsInUseAgain()
        {
            var manager = new InteropManager();
            manager.Dispose();
            // The runtime hands out the slot the manager just freed again.
            var owner = new object();
            var handle = GCHandle.Alloc(owner);

            // The second Dispose must leave the reused slot alone, so the new handle still points
            // at its object.
            manager.Dispose();

            Assert.Same(owner, handle.Target);
            // Freed here, since the test allocated it.
            handle.Free();
        }
    }
}
