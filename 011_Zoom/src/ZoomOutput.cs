/*
 * Registers an output module that advertises Targa as its only format and claims support for
 * cancelling, progress and options. PrepareOutputAsync moves itself onto the UI thread when called
 * from elsewhere. It then shows a message that output is not functional and returns false.
 * OutputAsync runs the synchronous Output method on a thread-pool thread through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CommonManagedRes;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace Zoom {
	internal sealed class ZoomOutput : ObsaDexOutput {
		public static IPluginContext Context { get; private set; }

		/// <summary>
		/// Read from Application.Current on each access, so it needs a running WPF application.
		/// </summary>
		public static Dispatcher UIThreadDispatcher => Application.Current.Dispatcher;

		public ZoomOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
			: base(plugin, appContextProvider, moduleId) {
		}

		public override bool CanCancel => true;
		public override bool CanReportProgress => true;
		public override bool CanShowOptions => true;

		public override IEnumerable<FileFormat> SupportedFileFormats {
			get {
				return new[] {FileFormat.Targa};
			}
		}

		protected override async Task<bool> PrepareOutputAsync(string suggestedFileName,
			IEnumerable<FileMetadata> files, bool promptlessOutput) {
			// Dispatcher.Invoke runs the call synchronously on the UI thread and returns its Task,
			// which is then awaited. The re-entered call passes this check and goes on to the
			// message box.
			if (!UIThreadDispatcher.CheckAccess()) {
				return await UIThreadDispatcher.Invoke(()
					=> PrepareOutputAsync(suggestedFileName, files, promptlessOutput)).ConfigureAwait(false);
			}
			try {
				MessageBox.Show("Output is not functional at the moment :(");
				return false;
			} catch(Exception) {
				throw;
			}
		}

		protected override async Task<OutputResultInfo> OutputAsync(IEnumerable<FileMetadata> files,
			IOutputListener listener, CancellationToken cancelToken) {
			return await Task.Run(() => Output(files, listener, cancelToken));
		}

		private OutputResultInfo Output(IEnumerable<FileMetadata> files,
			IOutputListener listener, CancellationToken cancelToken) {
			try {
				return default;
			} catch(Exception e) {
				return FailedResult(PluginResources.ErrorGeneral + " " + e.Message);
			}
		}

		public override void ShowOptions() {
		}
	}
}
