/*
 * Declares an asynchronous, cancellable check of one project file that yields an integer.
 */
using InteropDependencies.Production;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WPFCommonFiles.Batch
{
    public interface IBatchProjectChecker
    {
        Task<int> CheckProjectStateAsync(string projectFilepath, CancellationToken token);
    }
}
