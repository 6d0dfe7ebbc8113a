/*
 * Runs either one Lua script or every *.lua file in a folder through an ILuaScriptExecutor, one at
 * a time. Each script is posted to the WPF dispatcher at application-idle priority so the UI can
 * redraw between scripts. Process builds the pending list, runs an empty script first, then starts
 * ProcessNextLuaScript, which takes the head of the list and queues RunLuaScript. RunLuaScript
 * times the script and starts a 5 ms idle-priority timer; its tick raises ScriptExecutionCompleted
 * and calls ProcessNextLuaScript again. When the list runs out, the batch event fires, the
 * environment may be closed, and ExitAppCommand runs if set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using InteropDependencies;
using ILuaScriptExecutor = WPFCommonFiles.Interfaces.ILuaScriptExecutor;
using NeverTranslateNS;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Utility class to execute a series of Lua Scripts, pausing in between them to allow UI to update
    /// </summary>
    public class LuaScriptManager
    {
        private ILuaScriptExecutor _ScriptExecutor;
        /// <summary>
        /// Scripts still to run; null means no batch is in progress, which makes
        /// ProcessNextLuaScript return at once.
        /// </summary>
        private List<String> _LuaScripts;

        public LuaScriptManager(ILuaScriptExecutor executor)
        {
            _ScriptExecutor = executor;
            // Defaults to closing the executor's Lua environment at the end of every batch unless
            // a caller turns it off.
            AutoCloseLuaEnvironment = true;
        }

        public event EventHandler ScriptBatchExecutionCompleted;
        public event EventHandler<ScriptExecutionCompletedArgs> ScriptExecutionCompleted;

        public bool AutoCloseLuaEnvironment { get; set; }

        public void CloseLuaEnvironment()
        {
            _ScriptExecutor.CloseLuaEnvironment();
        }

        public ICommand ExitAppCommand { get; set; }

        public void Process(String input)
        {
            // Any input that is not an existing folder is taken as a single script path without
            // checking that it exists; GetFiles searches only the top level of the folder.
            if (Directory.Exists(input))
            {
                _LuaScripts = Directory.GetFiles(input, NeverTranslateClass.NeverTranslate("*.lua")).ToList();
            }
            else
            {
                _LuaScripts = new List<String>(1) { input };
            }

            // The response of this empty call is discarded.
            _ScriptExecutor.ExecuteLuaScript(NeverTranslateClass.NeverTranslate(String.Empty));

            ProcessNextLuaScript();
        }
        private void ProcessNextLuaScript()
        {
            if (_LuaScripts == null) { return; }

            if (_LuaScripts.Count > 0)
            {
                var nextScript = _LuaScripts[0];        // Here for closure inside the lambda expression below
                _LuaScripts.RemoveAt(0);                // Remove it from the list before executing it
                // ApplicationIdle runs after work at higher dispatcher priorities such as
                // rendering and input, so pending UI updates go first.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { RunLuaScript(nextScript); }));
            }
            else
            {
                // Cleared so later calls return early until Process starts a new batch.
                _LuaScripts = null;

                // The batch event is raised before the environment is closed and before the exit
                // command runs.
                ScriptBatchExecutionCompleted?.Invoke(this, new EventArgs());
                if (AutoCloseLuaEnvironment) { _ScriptExecutor.CloseLuaEnvironment(); }

                if (ExitAppCommand is not null)
                {
                    ExitAppCommand.Execute(null);
                }

            }
        }

        private void RunLuaScript(String script)
        {
            var stopWatch = new Stopwatch();

            stopWatch.Start();
            var response = _ScriptExecutor.ExecuteLuaScript(script);
            // Captured straight after execution, so ExecutionTime leaves out the UI wait.
            var scriptTiming = stopWatch.Elapsed;       // Script executed - before a minimal UI wait
            var dispatchDelay = TimeSpan.FromMilliseconds(5.0); // minimum delay for UI update

            // Timer with 5ms timeout so that the wait for the UI to update is included in the stopWatch time
            var timeout = new DispatcherTimer(dispatchDelay, DispatcherPriority.ApplicationIdle, (s, e) =>
            {
                // Both are stopped first so the tick handler runs only once per script.
                stopWatch.Stop();
                (s as DispatcherTimer).Stop();

                // The stopwatch still includes the script's own time: a 40 ms script whose timer
                // ticks at 60 ms gives 60 − 5 = 55 ms.
                var uiUpdateWaitTime = stopWatch.Elapsed - dispatchDelay;

                ScriptExecutionCompletedArgs args = new ScriptExecutionCompletedArgs();
                args.Response = response;
                args.Script = script;
                args.ExecutionTime = scriptTiming;
                args.UIUpdateTime = uiUpdateWaitTime;

                ScriptExecutionCompleted?.Invoke(this, args);
                // The next script starts only from this tick, after the previous script's UI wait.
                ProcessNextLuaScript();
            },
                Application.Current.Dispatcher);

            // Start it
            timeout.Start();
        }
    }
}
