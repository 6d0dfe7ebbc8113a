// Stand-in for the native encoder's progress runner. With no encoder here, a run that is not
// cancelled ends as Failed with that reason; a cancelled token ends it as cancelled.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ObsaDex.Luma
{
    public enum ExportStatusEnum
    {
        eNotStarted,
        eInProgress,
        eComplete,
        eCancelled,
        eFailed,
        NotStarted = eNotStarted,
        InProgress = eInProgress,
        Complete = eComplete,
        Cancelled = eCancelled,
        Failed = eFailed
    }

    public class ExportStatus
    {
        public ExportStatusEnum Status { get; set; }
        public double Progress { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ExporterWithProgress : IDisposable
    {
        private readonly IExporter _exporter;

        public ExporterWithProgress(IExporter exporter)
        {
            _exporter = exporter ?? throw new ArgumentNullException(nameof(exporter));
        }

        public Task<ExportStatus> StartAsync(IProgress<ExportStatus> progress, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var status = new ExportStatus { Status = ExportStatusEnum.Failed, ErrorMessage = "No encoder is installed." };
            progress?.Report(status);
            return Task.FromResult(status);
        }

        public void Dispose() { }
    }
}
