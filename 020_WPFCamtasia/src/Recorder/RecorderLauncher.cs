/*
 * Starts the external recorder program as a separate process, and when the launch comes from the
 * editor, first quiets the editor. LaunchRecorderFromEditor stores the main window's state once,
 * ends the active tool, pauses playback, and minimizes the detached canvas, both preview windows
 * and every detachable container. It then calls LaunchRecorder and minimizes the main window only
 * if that call reports success. LaunchRecorder gets the recorder path from the program-info gate
 * and starts it through the process manager. It reports the three caught failure types by logging
 * and returning false rather than throwing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using NeverTranslateNS;
using InteropDependencies;
using System.IO;
using WPFCamtasia.AppMainWindow;
using WPFCommonFiles;
using WPFSharedFiles;
using WPFCamtasia.Canvas;
using InteropDependencies.ApplicationInfo;
using WPFCamtasia.Controls;
using WPFTimeline.Playhead;
using WPFSharedFiles.Processes;
using SharedManagedTypes.Logging;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Preview;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.Recorder;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCamtasia.Recorder
{
  using IToolSwitcher = WPFCommonFiles.Interfaces.IToolSwitcher;

  public class RecorderLauncher : IRecorderLauncher, Interfaces.IRecorderLauncher
  {
    /// <summary>
    /// Every dependency is checked here and a null one throws ArgumentNullException naming that
    /// parameter, so the methods below use the fields without null checks.
    /// </summary>
    public RecorderLauncher(IProcessManager processManager, IErrorLogger errorLogger, IMainWindowStateManager mainWindowStateManager, IApplicationMainWindowWrapper applicationMainWindowWrapper, IToolSwitcher toolSwitcher, ICanvasMediator canvasMediator, IPreviewWindowManager previewWindowManager, IStreamingPreviewWindowManager streamingPreviewWindowManager, IProgramInfoGate programInfoGate, IPlayheadViewModel playheadViewModel, IEditorInterop editorInterop, IDetachableContainersProvider detachableContainersProvider)
    {
      if (processManager == null) throw new ArgumentNullException("processManager");
      if (errorLogger == null) throw new ArgumentNullException("errorLogger");
      if (mainWindowStateManager == null) throw new ArgumentNullException("mainWindowStateManager");
      if (applicationMainWindowWrapper == null) throw new ArgumentNullException("applicationMainWindowWrapper");
      if (toolSwitcher == null) throw new ArgumentNullException("toolSwitcher");
      if (canvasMediator == null) throw new ArgumentNullException("canvasMediator");
      if (previewWindowManager == null) throw new ArgumentNullException("previewWindowManager");
      if (streamingPreviewWindowManager == null) throw new ArgumentNullException("streamingPreviewWindowManager");
      if (programInfoGate == null) throw new ArgumentNullException("programInfoGate");
      if (playheadViewModel == null) throw new ArgumentNullException("playheadViewModel");
      if (editorInterop == null) throw new ArgumentNullException("editorInterop");
      if (detachableContainersProvider == null) throw new ArgumentNullException("detachableContainersProvider");
      _processManager = processManager;
      _errorLogger = errorLogger;
      _mainWindowStateManager = mainWindowStateManager;
      _applicationMainWindowWrapper = applicationMainWindowWrapper;
      _toolSwitcher = toolSwitcher;
      _canvasMediator = canvasMediator;
      _previewWindowManager = previewWindowManager;
      _streamingPreviewWindowManager = streamingPreviewWindowManager;
      _programInfoGate = programInfoGate;
      _playheadViewModel = playheadViewModel;
      _editorInterop = editorInterop;
      _detachableContainersProvider = detachableContainersProvider;
    }

    private readonly IProcessManager _processManager;
    private readonly IErrorLogger _errorLogger;
    private readonly IMainWindowStateManager _mainWindowStateManager;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
    private readonly IToolSwitcher _toolSwitcher;
    private readonly ICanvasMediator _canvasMediator;
    private readonly IPreviewWindowManager _previewWindowManager;
    private readonly IStreamingPreviewWindowManager _streamingPreviewWindowManager;
    private readonly IProgramInfoGate _programInfoGate;
    private readonly IPlayheadViewModel _playheadViewModel;
    private readonly IEditorInterop _editorInterop;
    private readonly IDetachableContainersProvider _detachableContainersProvider;

		#region IRecorderLauncher implementation

    /// <summary>
    /// Returns true only when the process manager's Start call returns without throwing.
    /// Win32Exception, InvalidOperationException and FileNotFoundException are logged and give
    /// false. Any other exception propagates to the caller.
    /// </summary>
    public bool LaunchRecorder(string parameters)
    {
      try
      {
	      // The path is fetched on each launch rather than cached; parameters is passed unchanged
	      // as the argument string.
	      ProcessStartInfo startInfo = new ProcessStartInfo(_programInfoGate.GetRecorderPath(), parameters);
	      startInfo.UseShellExecute = true;
        _processManager.Start(startInfo);

        return true;
      }
      catch (System.ComponentModel.Win32Exception e)
      {
        // The logged text combines the fixed message with the exception's own message so the
        // failing cause is kept in the log.
        _errorLogger.LogError(string.Format(NeverTranslateClass.NeverTranslate("An error occurred when opening the associated file: {0}"), e.Message));
      }
      catch (System.InvalidOperationException e)
      {
        _errorLogger.LogError(string.Format(NeverTranslateClass.NeverTranslate("Possibly empty file name in startup info: {0}"), e.Message));
      }
      catch (FileNotFoundException e)
      {
        _errorLogger.LogError(string.Format(NeverTranslateClass.NeverTranslate("Path to Recorder not correct: {0}"), e.Message));
      }

      return false;
    }

    /// <summary>
    /// Returns nothing, so a caller cannot tell whether the recorder started; only the main
    /// window's minimizing reflects it.
    /// </summary>
    public void LaunchRecorderFromEditor(string parameters)
    {
      //Save the window state so we can restore
      // it after the recorder has been shut down
      if (!_mainWindowStateManager.PreRecordingWindowState.HasValue)
      {
        // An already stored state is kept. For example, after an earlier successful launch this
        // method minimized the main window, so a second call would otherwise overwrite the state
        // to restore with Minimized.
        _mainWindowStateManager.PreRecordingWindowState = _applicationMainWindowWrapper.Window.WindowState;
      }

      //Close any tool in progress
      _toolSwitcher.EndCurrentTool();

      //Pause the playback, if necessary.
      if (_playheadViewModel.IsPlaying)
      {
        // Pause is sent only while the playhead reports playing, so a stopped timeline gets no
        // extra pause call.
        _editorInterop.Pause();
      }

      //Minimize Canvas if it is detached
      _canvasMediator.RequestMinimizeDetachedCanvas();

      if (_previewWindowManager.IsPreviewing)
      {
        // Each preview manager is minimized only while it reports previewing; the regular and
        // streaming previews are checked independently.
        _previewWindowManager.MinimizePreview();
      }

      if (_streamingPreviewWindowManager.IsPreviewing)
      {
        _streamingPreviewWindowManager.MinimizePreview();
      }

      //Minimize detached container if it is shown
      foreach (IDetachableContainerViewModel model in _detachableContainersProvider.DetachableContainers.Values)
      {
        // Every container in the dictionary is set to Minimized, whether or not it is detached at
        // the moment.
        model.DetachedWindowState = WindowState.Minimized;
      }

      // If the launch fails, the main window is left as it is, while the other windows stay
      // minimized and the saved pre-recording state stays set.
      if(LaunchRecorder(parameters))
      {
      	_applicationMainWindowWrapper.Minimize();
      }
    }

    /// <summary>
    /// The welcome window's launch: the recorder started with no arguments.
    /// </summary>
    void Interfaces.IRecorderLauncher.LaunchRecorder()
    {
      // An empty string is passed as the argument string, so the recorder starts without arguments
      // and the success result is discarded.
      LaunchRecorder(string.Empty);
    }

		#endregion
  }
}
