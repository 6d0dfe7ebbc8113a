/*
 * Checks asynchronously whether a project file can go into the batch.
 */
using System.Threading;
using System.Threading.Tasks;
using InteropDependencies.Production;

namespace WPFCamtasia.Batch
{
    public interface IBatchProjectChecker
    {
        Task<BatchError> CheckProjectStateAsync(string projectFilepath, CancellationToken token);
    }
}
