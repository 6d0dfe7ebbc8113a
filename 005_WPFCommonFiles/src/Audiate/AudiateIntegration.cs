/*
 * Connects the editor to the external app through a custom URL protocol. Each public entry point
 * first checks whether a handler for the scheme is installed. If none is, a redirect URL is opened
 * in its place; if one is, the app is started by shell-executing a protocol URI, sometimes
 * pointing at a JSON session file written to a configured folder, and then all windows are
 * minimized. The constructor subscribes to the gate's events. Edit-list results and session
 * termination are passed through the dispatcher service to log, track and show dialogs, and
 * flatten-media requests are answered with a generated WAV result. A single shared IProcess is
 * reinitialized before each launch, and any launch exception shows the launch error dialog and is
 * logged.
 */
using InteropDependencies.AudiateIntegration;
using InteropDependencies.Analytics;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registry;
using NeverTranslateNS;
using SharedManagedTypes;
using System;
using System.Text;
using SystemInterface.Diagnostics;
using SystemInterface.IO;
using SystemWrapper.Diagnostics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Protocol;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using WPFSharedFiles;
using WPFSharedFiles.Services;
using IPath = System.IO.Path;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCommonFiles.Audiate
{
	public class AudiateIntegration : IAudiateIntegration
	{
		private const string AudiateProtocolScheme = "obsadexaudiate";

		/// <summary>
		/// Format where {0} is the scheme; it opens the app with no session file.
		/// </summary>
		private const string AudiateProtocolBaseStringFormatProvider = "{0}://v2/obsadexAudioImport";

		private const string AudiateProtocolStringWithFileFormatProvider = "{0}://v2/obsadexAudioImport?protocolDataPath={1}";

		private const string JsonExtension = ".json";

		private readonly IEditorInterop _editorInterop;

		private readonly IAudiateIntegrationGate _audiateIntegrationGate;

		private readonly IAudiateWavFileGenerator _audiateWavFileGenerator;

		private readonly IProtocolAppFinder _protocolAppFinder;

		private readonly IAudiateDialogDisplayer _audiateDialogDisplayer;

		private readonly IProcess _process;

		private readonly IFile _file;

		private readonly IDirectory _directory;

		private readonly IGuidHelper _guidHelper;

		private readonly IAudiateIntegrationLogger _audiateIntegrationLogger;

		private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

		private readonly IDispatcherService _dispatcherService;

		private readonly IAnalyticsGate _analyticsGate;

		private readonly IUrlLauncherGate _urlLauncherGate;

		private readonly ISimulateAudiate _simulateAudiate;

		/// <summary>
		/// Raised only after a successful start from EditInAudiate or StartEditAsText; the continue
		/// paths never raise it.
		/// </summary>
		public event EventHandler SendToAudiateComplete;

		public AudiateIntegration(IEditorInterop editorInterop, IAudiateIntegrationGate audiateIntegrationGate, IAudiateWavFileGenerator audiateWavFileGenerator, IProtocolAppFinder protocolAppFinder, IAudiateDialogDisplayer audiateDialogDisplayer, IProcess process, IFile file, IDirectory directory, IGuidHelper guidHelper, IAudiateIntegrationLogger audiateIntegrationLogger, IApplicationMainWindowWrapper applicationMainWindowWrapper, IDispatcherService dispatcherService, IAnalyticsGate analyticsGate, IUrlLauncherGate urlLauncherGate, ISimulateAudiate simulateAudiate)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException("editorInterop");
			_audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException("audiateIntegrationGate");
			// Handlers are attached here, so the gate can call into this instance for as long as
			// it holds these subscriptions.
			_audiateIntegrationGate.EditListUpdated += EditListUpdatedHandler;
			_audiateIntegrationGate.SessionTerminated += SessionTerminatedHandler;
			_audiateIntegrationGate.FlattenMedia += FlattenMediaHandler;
			_audiateWavFileGenerator = audiateWavFileGenerator ?? throw new ArgumentNullException("audiateWavFileGenerator");
			_protocolAppFinder = protocolAppFinder ?? throw new ArgumentNullException("protocolAppFinder");
			_audiateDialogDisplayer = audiateDialogDisplayer ?? throw new ArgumentNullException("audiateDialogDisplayer");
			_process = process ?? throw new ArgumentNullException("process");
			_file = file ?? throw new ArgumentNullException("file");
			_directory = directory ?? throw new ArgumentNullException("directory");
			_guidHelper = guidHelper ?? throw new ArgumentNullException("guidHelper");
			_audiateIntegrationLogger = audiateIntegrationLogger ?? throw new ArgumentNullException("audiateIntegrationLogger");
			_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException("applicationMainWindowWrapper");
			_dispatcherService = dispatcherService ?? throw new ArgumentNullException("dispatcherService");
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException("analyticsGate");
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException("urlLauncherGate");
			_simulateAudiate = simulateAudiate ?? throw new ArgumentNullException("simulateAudiate");
		}

		/// <summary>
		/// Tracking is done through the dispatcher service rather than directly on the thread that
		/// raised the event.
		/// </summary>
		private void SessionTerminatedHandler(object sender, SessionTerminatedEventArgs e)
		{
			_dispatcherService.Invoke(delegate
			{
				_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.LinkedSessionTerminated);
			});
		}

		/// <summary>
		/// The generator returns a text value and a flag. Nothing is done when the flag is true.
		/// When it is false, empty text shows the export error, and any other text is stored in
		/// FlattenMediaResult for the raiser to read. Unlike the other two handlers, this one does
		/// not go through the dispatcher service.
		/// </summary>
		private void FlattenMediaHandler(object sender, FlattenMediaEventArgs e)
		{
			(string, bool) tuple = _audiateWavFileGenerator.GenerateWavFileFromProjectJSON(e.ProjectJSON, _audiateIntegrationGate.GetAudiateEditInfo().FileName);
			var (text, item) = tuple;
			if (!item)
			{
				if (string.IsNullOrEmpty(text))
				{
					_audiateDialogDisplayer.ShowExportToAudiateError();
				}
				else
				{
					e.FlattenMediaResult = text;
				}
			}
		}

		private void EditListUpdatedHandler(object sender, EditListUpdatedEventArgs e)
		{
			_dispatcherService.Invoke(delegate
			{
				// A failed status is logged together with its details and a success is tracked. In
				// both cases ShowDialogForResult runs afterwards, and it shows nothing for
				// Success.
				if (e.Result.Status != CAIResultStatus.Success)
				{
					_audiateIntegrationLogger.LogError(NeverTranslateClass.NeverTranslate($"Sync from audiate failed with error: {e.Result.Status} \n- And message {e.Result.Details}"));
				}
				else
				{
					_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.LinkedSessionCompleted);
				}
				_audiateDialogDisplayer.ShowDialogForResult(e.Result.Status);
			});
		}

		public void EditInAudiate()
		{
			if (StartEditInAudiate())
			{
				_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.EditInAudiateFromEditor);
				this.SendToAudiateComplete?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// When no handler is installed, the download page is opened and false is returned, so
		/// callers skip analytics and SendToAudiateComplete.
		/// </summary>
		private bool StartEditInAudiate()
		{
			if (!IsAudiateInstalled())
			{
				LaunchAudiateDownloadUrl();
				return false;
			}
			return LaunchAudiateWithPayloadFile();
		}

		public bool IsAudiateInstalled()
		{
			// The simulation flag overrides real detection, so every installed check behaves as if
			// the app were missing.
			if (_simulateAudiate.PretendUninstalled)
			{
				return false;
			}
			return _protocolAppFinder.IsAppForProtocolInstalled("obsadexaudiate");
		}

		/// <summary>
		/// A null session or empty JSON ends with a Failure status, which ShowDialogForResult shows
		/// as the generic error.
		/// </summary>
		private bool LaunchAudiateWithPayloadFile()
		{
			AudiateSessionPayload audiateSessionPayload = _audiateIntegrationGate.CreateOrContinueSession();
			if (audiateSessionPayload == null || string.IsNullOrEmpty(audiateSessionPayload.JsonString))
			{
				_audiateDialogDisplayer.ShowDialogForResult(CAIResultStatus.Failure);
				return false;
			}
			// Plain concatenation, so the configured value must end with a path separator. For
			// example, C:\Data\ plus a new GUID gives C:\Data\<guid>.json, while C:\Data would
			// give C:\Data<guid>.json in C:\.
			string sessionFilePath = _editorInterop.GetNativeConfigStringValue(NativeConfigType.AudiateConfigFilePath) + _guidHelper.GetNewGuid().ToString() + ".json";
			try
			{
				// GetDirectoryName returns null or empty for a path with no folder part, and in
				// that case no directory is created.
				string directoryName = IPath.GetDirectoryName(sessionFilePath);
				if (!string.IsNullOrWhiteSpace(directoryName))
				{
					_directory.CreateDirectory(directoryName);
				}
				// UTF-8 without a byte-order mark, so the file begins directly with the JSON text.
				UTF8Encoding encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
				_file.WriteAllText(sessionFilePath, audiateSessionPayload.JsonString, encoding);
				// The shared process wrapper is reset before StartInfo is set; UseShellExecute
				// lets the OS resolve the protocol URI to its registered handler.
				_process.Initialize();
				_process.StartInfo = new ProcessStartInfoWrap
				{
					FileName = string.Format(AudiateProtocolStringWithFileFormatProvider, "obsadexaudiate", sessionFilePath),
					UseShellExecute = true
				};
				_process.Start();
				_applicationMainWindowWrapper.MinimizeAllWindows();
			}
			catch (Exception ex)
			{
				_audiateDialogDisplayer.ShowAudiateLaunchErrorDialog();
				_audiateIntegrationLogger.LogException(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same launch and error handling as the payload path, but uses the base URI with no
		/// session file.
		/// </summary>
		private bool LaunchAudiateWithoutFile()
		{
			try
			{
				_process.Initialize();
				_process.StartInfo = new ProcessStartInfoWrap
				{
					FileName = string.Format(AudiateProtocolBaseStringFormatProvider, "obsadexaudiate"),
					UseShellExecute = true
				};
				_process.Start();
				_applicationMainWindowWrapper.MinimizeAllWindows();
			}
			catch (Exception ex)
			{
				_audiateDialogDisplayer.ShowAudiateLaunchErrorDialog();
				_audiateIntegrationLogger.LogException(ex);
				return false;
			}
			return true;
		}

		private void LaunchAudiateGenerateAudio(Uri scriptURL)
		{
			string fileName = NeverTranslateClass.NeverTranslate("obsadexaudiate://navigate?target=generateAudio" + ((scriptURL != null) ? $"&notes={scriptURL}" : string.Empty));
			try
			{
				_process.Initialize();
				_process.StartInfo = new ProcessStartInfoWrap
				{
					FileName = fileName,
					UseShellExecute = true
				};
				_process.Start();
				_applicationMainWindowWrapper.MinimizeAllWindows();
			}
			catch (Exception ex)
			{
				_audiateDialogDisplayer.ShowAudiateLaunchErrorDialog();
				_audiateIntegrationLogger.LogException(ex);
			}
		}

		private void LaunchAudiateGenerateScript()
		{
			string fileName = NeverTranslateClass.NeverTranslate("obsadexaudiate://navigate?target=generateScript");
			try
			{
				_process.Initialize();
				_process.StartInfo = new ProcessStartInfoWrap
				{
					FileName = fileName,
					UseShellExecute = true
				};
				_process.Start();
				_applicationMainWindowWrapper.MinimizeAllWindows();
			}
			catch (Exception ex)
			{
				_audiateDialogDisplayer.ShowAudiateLaunchErrorDialog();
				_audiateIntegrationLogger.LogException(ex);
			}
		}

		/// <summary>
		/// Neither flag set starts the app with no file. If IsEditingInAudiate is true, a Failure
		/// dialog is shown and false is returned, whatever the second flag says. Only when the
		/// new-metadata flag alone is set is a session payload launched.
		/// </summary>
		public bool LaunchAudiateFromLinking()
		{
			bool isEditingInAudiate = _audiateIntegrationGate.IsEditingInAudiate();
			bool isEditingInAudiateNewMetadata = _audiateIntegrationGate.IsEditingInAudiateNewMetadata();
			if (!isEditingInAudiate && !isEditingInAudiateNewMetadata)
			{
				return LaunchAudiateWithoutFile();
			}
			if (isEditingInAudiate)
			{
				_audiateDialogDisplayer.ShowDialogForResult(CAIResultStatus.Failure);
				return false;
			}
			return LaunchAudiateWithPayloadFile();
		}

		public void LaunchGenerateAudio(Uri scriptURL)
		{
			if (!IsAudiateInstalled())
			{
				LaunchAudiateDownloadUrl();
			}
			else
			{
				LaunchAudiateGenerateAudio(scriptURL);
			}
		}

		/// <summary>
		/// When the app is missing, a call from the home hub welcome window opens the
		/// generate-script redirect URL rather than the download page.
		/// </summary>
		public void LaunchGenerateScript(bool fromHomeHubWelcomeWindow)
		{
			if (!IsAudiateInstalled())
			{
				if (fromHomeHubWelcomeWindow)
				{
					LaunchAudiateGenerateScriptUrl();
				}
				else
				{
					LaunchAudiateDownloadUrl();
				}
			}
			else
			{
				LaunchAudiateGenerateScript();
			}
		}

		/// <summary>
		/// The launch result is discarded; a failure has already been reported by
		/// LaunchAudiateWithoutFile.
		/// </summary>
		public void LaunchAudiateFromRecorderFlyOut()
		{
			if (!IsAudiateInstalled())
			{
				LaunchAudiateDownloadUrl();
			}
			else
			{
				LaunchAudiateWithoutFile();
			}
		}

		private void LaunchAudiateDownloadUrl()
		{
			_urlLauncherGate.LaunchUrl(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.AudiateDownload));
		}

		private void LaunchAudiateGenerateAudioUrl()
		{
			LaunchAudiateDownloadUrl();
		}

		private void LaunchAudiateGenerateScriptUrl()
		{
			_urlLauncherGate.LaunchUrl(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.AudiateGenerateScript));
		}

		/// <summary>
		/// Tracks only when the launch succeeds; unlike EditInAudiate, it does not check
		/// installation or raise SendToAudiateComplete.
		/// </summary>
		public void ContinueEditingInAudiate()
		{
			if (ContinueEditInAudiate())
			{
				_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.EditInAudiateContinueFromEditor);
			}
		}

		private bool ContinueEditInAudiate()
		{
			return LaunchAudiateFromLinking();
		}

		/// <summary>
		/// Tracking happens after the gate call with no success check.
		/// </summary>
		public void UnlinkFromAudiate()
		{
			_audiateIntegrationGate.UnlinkFromAudiate();
			_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.UnlinkFromAudiate);
		}

		public void StartEditAsText()
		{
			if (StartEditInAudiate())
			{
				_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.StartAudiateEditAsText);
				this.SendToAudiateComplete?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Records the same StartAudiateEditAsText event as StartEditAsText, but goes through the
		/// continue path.
		/// </summary>
		public void ContinueEditAsText()
		{
			if (ContinueEditInAudiate())
			{
				_analyticsGate.Track(CamtasiaGeneration.Analytics.AnalyticsCategoryTypes.MarkerTrackExternal, CamtasiaGeneration.Analytics.AnalyticsEventTypes.StartAudiateEditAsText);
			}
		}
	}
}
