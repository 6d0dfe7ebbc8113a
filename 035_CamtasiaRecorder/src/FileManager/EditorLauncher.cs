/*
 * After a recording stops, optionally opens the file in an external editor and then optionally
 * asks the recorder to close, each step gated by a boolean recorder option. LaunchEditor drives
 * the flow: the editor step gets the executable path from the path provider using the local
 * machine registry and starts it through the process wrapper. Closing is requested through an
 * event rather than done directly.
 */
using CamtasiaRecorder.Events;
using CamtasiaRecorder.Options;
using EditionConstantsCS;
using NeverTranslateNS;
using Prism.Events;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using SharedManagedTypes.Logging;

namespace CamtasiaRecorder.FileManager
{
	public class EditorLauncher : IEditorLauncher
	{
		private readonly IEditorPathProvider _editorPathProvider;
		private readonly WPFSharedFiles.IProcessWrapper _processWrapper;
		private readonly IEventAggregator _eventAggregator;
		private readonly RecorderOptions _recorderOptions;
		private readonly IErrorLogger _errorLogger;

		public EditorLauncher(IEditorPathProvider editorPathProvider,
			WPFSharedFiles.IProcessWrapper processWrapper, 
			IEventAggregator eventAggregator,
			RecorderOptions recorderOptions,
			IErrorLogger errorLogger)
		{
			_editorPathProvider = editorPathProvider ?? throw new ArgumentNullException(nameof(editorPathProvider));
			_processWrapper = processWrapper ?? throw new ArgumentNullException(nameof(processWrapper));
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
			_recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
			_errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
		}

		/// <summary>
		/// A SystemException from the option read, path lookup or process start is logged and
		/// returns early, so a failed launch never closes the recorder; other exception types
		/// propagate to the caller.
		/// </summary>
		public void LaunchEditor(string filePath)
		{
			try
			{
				LaunchEditorIfRequired(filePath);
			}
			catch (SystemException ex)
			{
				_errorLogger.LogException(ex);
				return;
			}

			CloseRecorderIfRequired();
		}

		private void LaunchEditorInternal(string filePath)
		{
			// The provider caches the path after a read that does not throw, so later launches
			// skip the registry.
			string editorExePath = _editorPathProvider.EditorExePath(new RegistryKeyWrapper(Registry.LocalMachine));
			// The file path is placed between the two quote strings so that a path containing
			// spaces is passed as one argument after the fixed switches.
			ProcessStartInfo startinfo = new ProcessStartInfo
			{
				FileName = editorExePath,
				Arguments = NeverTranslateClass.NeverTranslate("/r /e ")+NeverTranslateClass.NeverTranslate("\"") + filePath + NeverTranslateClass.NeverTranslate("\"")
			};
			_processWrapper.Start(startinfo);
		}

		private void LaunchEditorIfRequired(string filePath)
		{
			if(_recorderOptions.Get<bool>(OptionIds.OpenEditorOnStop).Value)
			{
				LaunchEditorInternal(filePath);
			}
		}

		/// <summary>
		/// This runs even when the editor option is off, so the recorder can close without opening
		/// anything.
		/// </summary>
		private void CloseRecorderIfRequired()
		{
			if (_recorderOptions.Get<bool>(OptionIds.ExitRecorderOnStop).Value)
			{
				// The actual shutdown is left to whatever handles the published event.
				_eventAggregator.GetEvent<CloseRecorderEvent>().Publish();
			}
		}
	}
}
