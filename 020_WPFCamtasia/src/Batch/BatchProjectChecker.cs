/*
 * Runs the exporter gate's batch validation of a project file on a thread-pool task and returns
 * its BatchError verdict. The token only prevents the task from starting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using InteropDependencies.Production;

namespace WPFCamtasia.Batch
{
    public class BatchProjectChecker : IBatchProjectChecker
    {
        private readonly IExporterGate _exporterGate;

        public BatchProjectChecker(IExporterGate exporterGate)
        {
            _exporterGate = exporterGate ?? throw new ArgumentNullException(nameof(exporterGate));
        }

        public async Task<BatchError> CheckProjectStateAsync(string projectFilepath, CancellationToken token)
        {
            return await Task.Run(() => _exporterGate.ValidateFileForBatch(projectFilepath), token);
        }
    }
}
