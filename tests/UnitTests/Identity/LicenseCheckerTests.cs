/*
 * Checks that LicenseChecker, run against an engine that refuses every activation, asks once per
 * attempt and then reports the failure on the thread that started it. The test installs a
 * SynchronizationContext that only queues posted work, starts the check, and pumps that queue on
 * its own thread until the failure handler runs or five seconds pass. The checker's static
 * Interval and Attempts are shortened for the run and put back in a finally block, because every
 * test in the process shares them.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.Activation;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using Identity.Product.UI.ViewModel;
using Routines.Utils;
using Xunit;

namespace UnitTests.Identity
{
    public class LicenseCheckerTests
    {
        /// <summary>
        /// The waiting-for-licence check started on the identity window's dispatcher (here a queue
        /// pumped on the test thread, the SynchronizationContext the dispatcher installs) asks the
        /// refusing licence engine at each attempt, and the refusal shows the retry view from that
        /// same thread, where the window can be made.
        /// </summary>
        [Fact]
        public void ARefusedCheckReportsTheFailureOnTheThreadItWasStartedFrom()
        {
            var profile = new UserProfile();
            profile.Token.RefreshToken = ViewStateControllerTests.StoredCredential();
            var engine = new RefusingEngine();
            // One RefusingEngine object fills both constructor arguments, so whichever role the
            // checker calls, the calls land in the same counters.
            var checker = new LicenseChecker(engine, engine, profile, new WindowAccess<IIdentity>(null, WindowType.Identity, null, false));
            var queue = new BlockingCollection<Action>();
            var previous = SynchronizationContext.Current;
            // The original static values are captured before anything changes them, so the finally
            // block can restore them even if the pumping throws.
            var (interval, attempts) = (LicenseChecker.Interval, LicenseChecker.Attempts);
            try
            {
                (LicenseChecker.Interval, LicenseChecker.Attempts) = (TimeSpan.FromMilliseconds(10), 2);
                // Installed before CheckForLicense, so work the check posts to the current context
                // goes into the queue instead of the thread pool.
                SynchronizationContext.SetSynchronizationContext(new QueueContext(queue));
                checker.CheckForLicense(false);

                // Callbacks run here on the test thread. TryTake waits at most 10 ms, so the loop
                // rechecks FailedOnThread and the deadline often. The field starts at 0, which no
                // managed thread id takes, so 0 means no failure has been reported yet.
                var deadline = DateTime.UtcNow.AddSeconds(5);
                while (engine.FailedOnThread == 0 && DateTime.UtcNow < deadline)
                {
                    if (queue.TryTake(out var work, 10))
                    {
                        work();
                    }
                }
            }
            finally
            {
                // Restored in every case, because SynchronizationContext.Current belongs to the
                // thread and the test thread may go on to run other tests.
                SynchronizationContext.SetSynchronizationContext(previous);
                (LicenseChecker.Interval, LicenseChecker.Attempts) = (interval, attempts);
            }

            // Two asks with Attempts set to 2 shows Activate was called once per attempt and not
            // again after the last refusal.
            Assert.Equal(2, engine.Asks);
            // Matching ids show the failure callback ran from the pumped queue and not on some
            // other thread.
            Assert.Equal(Environment.CurrentManagedThreadId, engine.FailedOnThread);
        }

        /// <summary>
        /// Only Post is overridden: each callback is wrapped with its state and added to the queue,
        /// to run when the test loop takes it.
        /// </summary>
        private sealed class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> _queue;

            public QueueContext(BlockingCollection<Action> queue) => _queue = queue;

            public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));
        }

        /// <summary>
        /// The account controller as the checker sees it, over a licence engine that refuses
        /// (the stand-in gate's answer): the checker needs an unlocker present and activates
        /// through the controller.
        /// </summary>
        private sealed class RefusingEngine : IAccountControllerImpl, IUnlocker
        {
            /// <summary>
            /// Asks is a public field so Interlocked can take it by ref. FailedOnThread is volatile
            /// because the failure handler may write it on another thread while the polling loop
            /// reads it.
            /// </summary>
            public int Asks;
            public volatile int FailedOnThread;

            public bool Activate()
            {
                Interlocked.Increment(ref Asks);
                return false;
            }

            public void HandleCheckForLicenseFailed() => FailedOnThread = Environment.CurrentManagedThreadId;

            /// <summary>
            /// Members the test does not expect to be reached throw NotSupportedException, so an
            /// unexpected call surfaces as an exception rather than a made-up answer. The last few
            /// return refusals or LicenseErrorCode.None instead.
            /// </summary>
            public void SignInToAccount() => throw new NotSupportedException();
            public void SignInToRetrieveKey() => throw new NotSupportedException();
            public bool SignOutOfAccount(bool signOutOfBrowser, bool forceSignOut) => throw new NotSupportedException();
            public Task<bool> UnlockProductFromKeyAsync(string key) => throw new NotSupportedException();
            public Task KeyPollingAsync(Action keyDenialAction) => throw new NotSupportedException();
            public bool TrialReset() => throw new NotSupportedException();
            public void UnlockProductRequest(IdentityViewModel pvm) => throw new NotSupportedException();
            public void CancelIdentitySignIn(bool shouldShutdown) => throw new NotSupportedException();
            public void WaitForLicense() => throw new NotSupportedException();
            public void CheckForLicense(bool doPreliminaryCheck) => throw new NotSupportedException();
            public void CancelCheckingForLicense() => throw new NotSupportedException();
            public Task<bool> RefreshLicenseAsync() => throw new NotSupportedException();
            public void StartTrial() => throw new NotSupportedException();
            public int TrialDaysRemaining => throw new NotSupportedException();
            public bool TrialExtended => throw new NotSupportedException();
            public bool HandleOfflineActivation() => throw new NotSupportedException();
            public void ActivateOffline(string key) => throw new NotSupportedException();
            public void PurchaseOrRenew(bool isSubscription) => throw new NotSupportedException();
            public bool UnlockThreadSafe(string key, UnlockContext unlockContext) => false;
            public bool Activate(string obsadexId, SecureCredential accessToken) => false;
            public Task<bool> VerifyConnectionAsync() => Task.FromResult(false);
            public LicenseErrorCode LicenseError() => LicenseErrorCode.None;
            public LicenseErrorCode StartupRefreshResultError() => LicenseErrorCode.None;
        }
    }
}
