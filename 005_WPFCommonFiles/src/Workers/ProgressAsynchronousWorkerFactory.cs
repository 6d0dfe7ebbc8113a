/*
 * Builds a worker paired with a new progress dialog, so each created worker has its own dialog.
 */
using WPFCommonFiles.Dialogs;

namespace WPFCommonFiles.Workers
{
    public class ProgressAsynchronousWorkerFactory : IProgressAsynchronousWorkerFactory
    {
        public IAsynchronousWorker Create()
        {
            return new AsynchronousWorkerWithProgress(new CamtasiaProgressDialog());
        }
    }
}
