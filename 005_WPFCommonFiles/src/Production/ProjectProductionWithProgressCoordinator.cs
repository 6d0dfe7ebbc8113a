/*
 * Runs a single MP4 or WAV production task inside the progress dialog and returns the dialog's
 * result. Each run gets its own cancellation source, which is passed to both the dialog and the
 * producer. Producer progress reports are forwarded to the dialog's progress display.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using ObsaDex.Luma;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.DataTypes;
using NeverTranslateNS;

namespace WPFCommonFiles.Production
{
	public class ProjectProductionWithProgressCoordinator : IProjectProductionWithProgressCoordinator
	{
		private readonly IProjectProducer _projectProducer;
		private readonly ICamtasiaProgressDialog _camtasiaProgressDialog;
		private readonly Progress<ExportStatus> _progress;

		public ProjectProductionWithProgressCoordinator(IProjectProducer projectProducer, ICamtasiaProgressDialog camtasiaProgressDialog)
		{
			_projectProducer = projectProducer ?? throw new ArgumentNullException("projectProducer");
			_camtasiaProgressDialog = camtasiaProgressDialog ?? throw new ArgumentNullException("camtasiaProgressDialog");
			// Progress<T> captures the synchronization context that is current at construction, so
			// reports are posted to the thread that created this object.
			_progress = new Progress<ExportStatus>(es =>
			{
				_camtasiaProgressDialog.SetProgress(es.Progress);
			});
		}

		public string ProgressDialogTitle { get; set; } = string.Empty;
		public string ProgressDialogDescription { get; set; } = string.Empty;
		public string FailureMessage { private set; get; }

		public ProgressDialogResult CoordinateMp4Production(string outputFilePath, string projectFilePath, Size outputDimensions,
			RenderMode renderer, string gpuName)
		{
			// Null, empty and whitespace-only paths all raise ArgumentNullException.
			if (string.IsNullOrWhiteSpace(outputFilePath))
			{
				throw new ArgumentNullException(nameof(outputFilePath));
			}

			if (string.IsNullOrWhiteSpace(projectFilePath))
			{
				throw new ArgumentNullException(nameof(projectFilePath));
			}

			// Only Size.Empty, whose sides are negative infinity, is rejected; a 0 by 0 size
			// passes.
			if (outputDimensions == Size.Empty)
			{
				throw new ArgumentException("outputDimensions should not be empty".NeverTranslate());
			}

			var tokenSource = new CancellationTokenSource();
			// The lambda defers the producer call until the dialog runs the task.
			var taskAndDescription = new TaskAndDescription(() => _projectProducer.ProduceMp4Async(outputFilePath,
					projectFilePath, outputDimensions, renderer, gpuName, _progress,
					tokenSource.Token),
				ProgressDialogDescription);
			var result = _camtasiaProgressDialog.DoWorkWithProgress(ProgressDialogTitle, tokenSource,
				new List<TaskAndDescription>() { taskAndDescription });
			// Reset on every MP4 run: it holds the dialog's exception message on Failure and is
			// empty otherwise.
			FailureMessage = result == ProgressDialogResult.Failure
				? _camtasiaProgressDialog.WorkException.Message
				: string.Empty;
			return result;
		}

		public ProgressDialogResult CoordinateWavProduction(string outputFilePath, IProjectInternal project)
		{
			if (string.IsNullOrWhiteSpace(outputFilePath))
			{
				throw new ArgumentNullException(nameof(outputFilePath));
			}

			if (project == null)
			{
				throw new ArgumentNullException(nameof(project));
			}

			var tokenSource = new CancellationTokenSource();
			var taskAndDescription = new TaskAndDescription(() => _projectProducer.ProduceWavAsync(project.GetProjectInternal(),
					outputFilePath, _progress, tokenSource.Token),
				ProgressDialogDescription);
			// FailureMessage is not updated here, so after a WAV run it still holds the value from
			// the last MP4 run.
			var result = _camtasiaProgressDialog.DoWorkWithProgress(ProgressDialogTitle, tokenSource,
				new List<TaskAndDescription>() { taskAndDescription });
			return result;
		}
	}
}
