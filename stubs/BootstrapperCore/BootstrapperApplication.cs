// Stand-in for the WiX v3 bootstrapper core: the base class of a bootstrapper application.
namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Base of a bootstrapper application. The engine calls the On* methods on its own thread, in
    /// the order of its detect, plan and apply steps; the base methods do nothing, so an override
    /// may leave out the base call.
    /// </summary>
    public abstract class BootstrapperApplication
    {
        /// <summary>
        /// The engine this application drives; set when the engine runs the application.
        /// </summary>
        public Engine Engine { get; internal set; }

        /// <summary>
        /// The command the bundle was started with.
        /// </summary>
        public Command Command { get; internal set; }

        /// <summary>
        /// The application's own work: it shows its UI and drives the engine until it quits.
        /// </summary>
        protected internal abstract void Run();

        protected internal virtual void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
        {
        }

        protected internal virtual void OnDetectRelatedMsiPackage(DetectRelatedMsiPackageEventArgs args)
        {
        }

        protected internal virtual void OnDetectMsiFeature(DetectMsiFeatureEventArgs args)
        {
        }

        protected internal virtual void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
        }

        protected internal virtual void OnDetectComplete(DetectCompleteEventArgs args)
        {
        }

        protected internal virtual void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
        }

        protected internal virtual void OnPlanMsiFeature(PlanMsiFeatureEventArgs args)
        {
        }

        protected internal virtual void OnPlanComplete(PlanCompleteEventArgs args)
        {
        }

        protected internal virtual void OnApplyBegin(ApplyBeginEventArgs args)
        {
        }

        protected internal virtual void OnCacheAcquireBegin(CacheAcquireBeginEventArgs args)
        {
        }

        protected internal virtual void OnResolveSource(ResolveSourceEventArgs args)
        {
        }

        protected internal virtual void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
        }

        protected internal virtual void OnCacheAcquireComplete(CacheAcquireCompleteEventArgs args)
        {
        }

        protected internal virtual void OnCachePackageComplete(CachePackageCompleteEventArgs args)
        {
        }

        protected internal virtual void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
        }

        protected internal virtual void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
        }

        protected internal virtual void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
        }

        protected internal virtual void OnProgress(ProgressEventArgs args)
        {
        }

        protected internal virtual void OnError(ErrorEventArgs args)
        {
        }

        protected internal virtual void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
        }

        protected internal virtual void OnApplyComplete(ApplyCompleteEventArgs args)
        {
        }

        protected internal virtual void OnShutdown(ShutdownEventArgs args)
        {
        }
    }
}
