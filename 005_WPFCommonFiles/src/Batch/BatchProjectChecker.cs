/*
 * Validates a project file for batch export by running the exporter gate's synchronous check on a
 * thread-pool task, returning the result as an int flag bitmask; the token can only stop the task
 * before it starts.
 */
using InteropDependencies.Production;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WPFCommonFiles.Batch
{
  public class BatchProjectChecker : IBatchProjectChecker
  {
    private readonly IExporterGate _exporterGate;

    public BatchProjectChecker(IExporterGate exporterGate) => 
      _exporterGate = exporterGate ?? throw new ArgumentNullException(nameof(exporterGate));

    public async Task<int> CheckProjectStateAsync(string projectFilepath, CancellationToken token) => await Task.Run(()
      => (int)_exporterGate.ValidateFileForBatch(projectFilepath), token);
  }
}
