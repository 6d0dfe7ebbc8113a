/*
 * Runs a named-pipe server that lets another process send framed requests to run Lua scripts in
 * the editor or to save the project. StartListening opens one pipe and waits. The connection
 * callback reads the lines between the start and end markers and checks the request against
 * several gates: recovered projects, registration or sign-in, a config switch and entitlements. It
 * then dispatches the request, writes a marker-framed reply, closes the pipe and listens again.
 * Request work runs on the UI dispatcher, and a TaskCompletionSource carries the result back.
 * Script runs need the user's approval, either for this session or permanently. Dispose ends the
 * listen-again loop.
 */
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using InteropDependencies.Registry;
using NeverTranslateNS;
using Prism.Events;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Project;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.DeploymentTool;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Services;
using WPFSharedFiles.SingleInstance;
using SystemInterface.IO;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.AgenticWorkflow
{
    public class AgenticWorkflowFirstInstance : IAgenticWorkflowFirstInstance, IDisposable
    {
        /// <summary>
        /// This field is replaced on every StartListening call, so it holds the most recent
        /// listening pipe, and that is the only pipe Dispose disposes.
        /// </summary>
        private INamedPipeServerStream? _namedPipeServerStream;
        private readonly IEditorInterop _editorInterop;
        private readonly IMutexNameProvider _mutexNameProvider;
        private readonly INamedPipeServerStreamFactory _namedPipeServerStreamFactory;
        private readonly IErrorLogger _errorLogger;
        private readonly IDispatcherService _dispatcherService;
        private readonly IAgenticAIWorkflowAnalyticsTracker _agenticAIWorkflowAnalyticsTracker;
        private readonly IEventAggregator _eventAggregator;
        private readonly IEditorState _editorState;
        private readonly IProjectRecoverer _projectRecoverer;
        private readonly IIdentityService _identityService;
        private readonly IRegistrationGate _registrationGate;
        private readonly IEditorConfig _editorConfig;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
        private readonly IAgenticAIWorkflowAccessValidator _agenticAIWorkflowAccessValidator;

        /// <summary>
        /// Set when the user approves script execution for this session in the dialog. While it is
        /// true, CanExcuteScript skips the dialog for the rest of this instance's life.
        /// </summary>
        private bool _allowAgenticThisSession;
        /// <summary>
        /// Set by Dispose and read after each connection to decide whether a new pipe is opened.
        /// </summary>
        private bool _disposed;

        public AgenticWorkflowFirstInstance(IMutexNameProvider mutexNameProvider,
            INamedPipeServerStreamFactory namedPipeServerStreamFactory,
            IErrorLogger errorLogger,
            IEditorInterop editorInterop,
            IDispatcherService dispatcherService,
            IAgenticAIWorkflowAnalyticsTracker agenticAIWorkflowAnalyticsTracker,
            IEventAggregator eventAggregator,
            IEditorState editorState,
            IProjectRecoverer projectRecoverer,
            IIdentityService identityService,
            IRegistrationGate registrationGate,
            IEditorConfig editorConfig,
            IUrlLauncherGate urlLauncherGate,
            IDeploymentSwitchProvider deploymentSwitchProvider,
            IAgenticAIWorkflowAccessValidator agenticAIWorkflowAccessValidator)
        {
            // Every dependency is required; a null argument throws ArgumentNullException at
            // construction.
            _mutexNameProvider = mutexNameProvider ?? throw new ArgumentNullException(nameof(mutexNameProvider));
            _namedPipeServerStreamFactory = namedPipeServerStreamFactory ?? throw new ArgumentNullException(nameof(namedPipeServerStreamFactory));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService)); ;
            _agenticAIWorkflowAnalyticsTracker = agenticAIWorkflowAnalyticsTracker ?? throw new ArgumentNullException(nameof(agenticAIWorkflowAnalyticsTracker));
            _editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
            _projectRecoverer = projectRecoverer ?? throw new ArgumentNullException(nameof(projectRecoverer));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
            _agenticAIWorkflowAccessValidator = agenticAIWorkflowAccessValidator ?? throw new ArgumentNullException(nameof(agenticAIWorkflowAccessValidator));
        }

        public void StartListening()
        {
            try
            {
                // The pipe name is the single-instance mutex name plus a fixed suffix, so a client
                // that computes the same name reaches this instance.
                string pipeName = _mutexNameProvider.GetMutexName() + IPCProtocols.PipeSuffix;

                _namedPipeServerStream = _namedPipeServerStreamFactory.CreateNamedPipeServerStream(pipeName, PipeDirection.InOut);

               // The wait is asynchronous. The callback receives the stream as its state and
               // serves exactly one client. If setup fails, the failure is logged and nothing
               // listens until StartListening is called again.
               _namedPipeServerStream.BeginWaitForConnection(WaitForConnectionCallback, _namedPipeServerStream);
                _errorLogger.LogInformation($"LuaIpcServer: Started listening on pipe {pipeName}".NeverTranslate());
            }
            catch (Exception ex)
            {
                _errorLogger.LogError($"LuaIpcServer: Failed to start listening: {ex.Message}".NeverTranslate());
            }
        }

        /// <summary>
        /// Handles one connection from start to finish. The finally block then closes the pipe and
        /// calls StartListening, so clients are served one at a time in sequence. Nothing awaits
        /// this callback, so every exception is caught here.
        /// </summary>
        private async void WaitForConnectionCallback(IAsyncResult iar)
        {
            INamedPipeServerStream? pipeServer = null;
            try
            {
                pipeServer = (INamedPipeServerStream)iar.AsyncState!;
                pipeServer.EndWaitForConnection(iar);
                _errorLogger.LogInformation($"CamtasiaIpcServer: Received IPC connection".NeverTranslate());

                // Read the request from the stream
                string receivedRequest;
                // leaveOpen is true, so disposing the reader does not close the pipe, which is
                // still needed to write the reply. Byte-order-mark detection lets a BOM override
                // UTF-8.
                using (var reader = new StreamReader(pipeServer.StreamInstance, Encoding.UTF8, true, 1024, true))
                {
                    string? requestStart = await reader.ReadLineAsync();
                    // The first line must be the start marker. Otherwise no reply is written, and
                    // the finally block closes the connection and listens again.
                    if (requestStart != IPCProtocols.RequestStartMarker)
                    {
                        _errorLogger.LogError($"CamtasiaIpcServer: Invalid request start marker: {requestStart}".NeverTranslate());
                        return;
                    }
                    var requestLines = new List<string>();
                    string? requestLine;
                    // Collects lines until the end marker or the end of the stream. ReadLineAsync
                    // splits on \r, \n or \r\n, so rejoining with Environment.NewLine normalises
                    // line endings. For example, the start marker, "A", "B" and the end marker
                    // give "A" + NewLine + "B".
                    while ((requestLine = await reader.ReadLineAsync()) != null && requestLine != IPCProtocols.RequestEndMarker)
                        requestLines.Add(requestLine);
                    receivedRequest = string.Join(Environment.NewLine, requestLines);
                }
                // Only the first 100 characters are logged. A 250-character request logs
                // characters 0 to 99 followed by "...", while a 40-character request logs all 40
                // plus "...".
                _errorLogger.LogInformation($"CamtasiaIpcServer: Received request: {receivedRequest.Substring(0, Math.Min(100, receivedRequest.Length))}...".NeverTranslate());
                // Either a valid registration or a signed-in account is enough at this point; the
                // stricter license check comes later, in CheckEntitlementsAsync.
                bool hasRegistration = _registrationGate.IsRegistrationValid() || _identityService.IsSignedIn();
                string output;
                // The gates are checked in this order, and the first one that fails becomes the
                // reply. Entitlements come last because that check can show dialogs.
                if (_projectRecoverer.HasRecoveredProject)
                {
                    output = $"ERROR: Agentic Workflow needs any auto-saved projects resolved before opening projects".NeverTranslate();
                }
                else if (!hasRegistration)
                {
                    output = $"ERROR: Agentic Workflow needs valid registration or signed in to ExampleCorp account before opening projects".NeverTranslate();
                }
                else if (!_editorInterop.GetNativeConfigBoolValue(NativeConfigType.agentic_workflow_enable))
                {
                    output = $"ERROR: Agentic Workflow is disabled. Enable 'Agentic Workflows' in Edit > Preferences > Advanced.".NeverTranslate();
                }
                else if (!await CheckEntitlementsAsync())
                {
                    output = $"ERROR: Agentic Workflow feature is unavailable for your current subscription plan.".NeverTranslate();
                }
                else
                {
                    // Makes sure a project is open before the request runs. The wait gives up
                    // after about 20 seconds, and the request is handled either way.
                    await EnsureInValidProjectStateAsync();
                    output = await HandleRequestAsync(receivedRequest);
                }

                // Write the response to the same pipe
                using (var writer = new StreamWriter(pipeServer.StreamInstance, Encoding.UTF8, 1024, true))
                {
                    // The reply is framed like the request: a start marker line, then the output,
                    // then the end marker on its own line. leaveOpen keeps the pipe open so the
                    // finally block can close it.
                    await writer.WriteLineAsync(IPCProtocols.ResponseStartMarker);
                    await writer.WriteAsync(output);
                    // Makes the end marker start on a new line. An empty output, such as a
                    // successful save, puts the two markers on consecutive lines with nothing
                    // between them.
                    if (!output.EndsWith(Environment.NewLine) && !string.IsNullOrEmpty(output))
                        await writer.WriteLineAsync();
                    await writer.WriteLineAsync(IPCProtocols.ResponseEndMarker);
                    await writer.FlushAsync();
                }
                _errorLogger.LogInformation($"CamtasiaIpcServer: Response sent".NeverTranslate());
            }
            catch (ObjectDisposedException)
            {
                // Pipe was disposed, stop processing
                return;
            }
            catch (Exception ex)
            {
                _errorLogger.LogError($"CamtasiaIpcServer: Error handling request: {ex.Message}".NeverTranslate());
            }
            finally
            {
                // Close runs for every outcome, including an invalid marker or an error. A new
                // pipe is opened unless Dispose has run.
                pipeServer?.Close();
                if (!_disposed)
                {
                    // Start listening for the next request
                    StartListening();
                }
            }
        }

        /// <summary>
        /// Splits the request into a type taken from the first line and a body made of the rest. It
        /// builds the matching action and runs that action on the UI dispatcher. The returned task
        /// completes when the action calls SetResult.
        /// </summary>
        public async Task<string> HandleRequestAsync(string request)
        {
            if (string.IsNullOrEmpty(request))
                return $"ERROR: No request provided.".NeverTranslate();

            int newlineIndex = request.IndexOfAny(['\r', '\n']);
            string requestType = newlineIndex >= 0 ? request.Substring(0, newlineIndex) : request;

            // A request that starts with a line break has an empty type and is rejected here.
            if (string.IsNullOrEmpty(requestType))
                return $"ERROR: No request type provided.".NeverTranslate();

            // Skip both \r and \n if they exist (for Mac/Linux or Windows line endings)
            int bodyStart = newlineIndex >= 0
                ? newlineIndex + (request[newlineIndex] == '\r' && newlineIndex + 1 < request.Length && request[newlineIndex + 1] == '\n' ? 2 : 1)
                : 0;
            // bodyStart treats a \r\n pair as one break. For "X\r\nbody", newlineIndex is 1 and
            // the next character is \n, so bodyStart is 3 and the body is "body". For "X\nbody",
            // bodyStart is 2. With no line break at all, the body is empty.
            string requestBody = newlineIndex >= 0 ? request.Substring(bodyStart) : string.Empty;
            // The dispatcher action fills tcs, so this method awaits a result produced on the UI
            // thread. Each action below calls SetResult exactly once.
            var tcs = new TaskCompletionSource<string>();
            // Default action for unknown types. It still goes through the dispatcher, so the reply
            // path stays the same, and it echoes the type back in the error.
            Action postMessageAction = () => tcs.SetResult($"ERROR: Unsupported request type: {requestType}".NeverTranslate());
            if (requestType == IPCProtocols.LuaScriptRequestAction)
            {
                postMessageAction = () =>
                {
                    try
                    {
                        // Approval is checked on every script run. A refusal returns an error
                        // instead of running the script.
                        if (!CanExcuteScript())
                        {
                            tcs.SetResult($"ERROR: Agentic Workflow was not approved to run this session.  Observe Camtasia if you attempt a retry.".NeverTranslate());
                            return;
                        }
                        string result = _editorInterop.ExecuteLuaScript(requestBody);
                        tcs.SetResult(result ?? string.Empty);
                        // Counted only after the script returns without throwing. An exception
                        // lands in the catch and becomes an ERROR reply.
                        _agenticAIWorkflowAnalyticsTracker.ExternalLuaCommandExecuted();
                    }
                    catch (Exception ex)
                    {
                        tcs.SetResult($"ERROR: {ex.Message}".NeverTranslate());
                    }
                };
            }
            else if (requestType == IPCProtocols.SaveRequestAction)
            {
                postMessageAction = () =>
                {
                    try
                    {
                        var resultStatus = _editorInterop.SaveProject(requestBody);
                        // A status of 0 means success and gives an empty reply. Any other value is
                        // returned as an ERROR that includes the status number.
                        tcs.SetResult(resultStatus == 0 ? string.Empty : $"ERROR: Failed to save project: {resultStatus}".NeverTranslate());
                    }
                    catch (Exception ex)
                    {
                        tcs.SetResult($"ERROR: {ex.Message}".NeverTranslate());
                    }
                };
            }

            _dispatcherService.BeginInvoke(postMessageAction);
            return await tcs.Task;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only managed disposal does any work. Setting _disposed first stops the callback's
        /// finally block from reopening a pipe.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                _disposed = true;
                _namedPipeServerStream?.Dispose();
            }
        }
        private async Task EnsureInValidProjectStateAsync()
        {
            // When the editor can already run commands, nothing happens. Otherwise a new project
            // from the home window is requested through the event aggregator on the UI thread.
            if (_editorState.CanEditorExecuteCommand())
            {
                return;
            }
            _dispatcherService.BeginInvoke(async () =>
            {
                _eventAggregator.GetEvent<StartNewProjectFromHomeWindowEvent>().Publish();
            });
            // Checks once per second, up to 20 times, and stops early once the editor is ready. On
            // timeout it simply returns, and the request goes ahead.
            for (int i = 0; i < 20; i++) // wait up to 20 seconds for the system to be in a valid state
            {
                if (_editorState.CanEditorExecuteCommand())
                {
                    break;
                }
                await Task.Delay(TimeSpan.FromMilliseconds(1000));
            }
        }
        private bool CanExcuteScript()
        {
            bool isScriptExecutionAllowed = false;
            // && binds tighter than ||. The permanent setting counts only together with the
            // deployment capability, while a session approval counts on its own.
            if (_editorConfig.GeneralConfig.AlwaysAllowAgenticScriptExecution && _deploymentSwitchProvider.HasAgenticAlwaysAllowCapability()
                || _allowAgenticThisSession)
            {
                isScriptExecutionAllowed = true;
                return isScriptExecutionAllowed;
            }
            // Shows the approval dialog synchronously through the dispatcher and records the
            // choice in a captured local. OK approves this session, the More button turns on the
            // permanent setting in the editor config, and any other close refuses. Each path logs
            // its own analytics event.
            _dispatcherService.Invoke(() =>
            {
                ScriptExecutionRequestDialogContent content = new(_urlLauncherGate, _deploymentSwitchProvider);
                ReusableDialogViewModel viewModel = content.ViewModel;
                ReusableDialog.ShowModal(content);
                if (viewModel.ButtonClicked == ReusableDialogButtonType.OkButton)
                {
                    isScriptExecutionAllowed = true;
                    _allowAgenticThisSession = true;
                    _agenticAIWorkflowAnalyticsTracker.AllowingScriptExecutionThisSession();
                }
                else if (viewModel.ButtonClicked == ReusableDialogButtonType.MoreButton)
                {
                    // This path sets the persistent config but not _allowAgenticThisSession. Later
                    // runs skip the dialog only while the deployment capability is also present.
                    isScriptExecutionAllowed = true;
                    _editorConfig.GeneralConfig.AlwaysAllowAgenticScriptExecution = true;
                    _agenticAIWorkflowAnalyticsTracker.AlwaysAllowingScriptExecution();
                }
                else
                {
                    _agenticAIWorkflowAnalyticsTracker.CancelingScriptExecution();
                }
            });
            return isScriptExecutionAllowed;
        }
        private async Task<bool> CheckEntitlementsAsync()
        {
            bool hasEntitlements = false;
            // The validator shows modal dialogs, so it runs through the dispatcher. Invoke returns
            // the lambda's Task, and awaiting it makes sure hasEntitlements is set before it is
            // read.
            await _dispatcherService.Invoke<Task>(async () =>
            {
                hasEntitlements = await _agenticAIWorkflowAccessValidator.CheckHasEntitlementAsync();
            });
            return hasEntitlements;
        }
    }
}
