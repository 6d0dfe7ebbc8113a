/*
 * Keeps the state behind a Lua console view: the input line, the echoed output lines, and a
 * history of entered commands that the up and down scroll methods walk through. SetScriptExecutor
 * must be called before commands do more than echo, because RunCommand only hands text to the
 * script manager when one exists. Results come back through the manager's events and are appended
 * to ConsoleOutput. Setting ConfigPath loads the saved history from the current user's registry,
 * and CloseEnvironment writes up to the newest ten entries back to the same key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;
using InteropDependencies;
using ILuaScriptExecutor = WPFCommonFiles.Interfaces.ILuaScriptExecutor;
using System.Collections.ObjectModel;

namespace WPFCamtasia.UI
{
    public class ConsoleContent : INotifyPropertyChanged
    {
        private string _consoleInput = string.Empty;
        /// <summary>
        /// Starts with one header line, so the output is never empty before the first command.
        /// </summary>
        private ObservableCollection<string> _consoleOutput = new ObservableCollection<string>() {NeverTranslateNS.NeverTranslateClass.NeverTranslate("Lua Console...")};
        private List<string> _consoleInputHistory = new List<string>();
        /// <summary>
        /// Ranges from 0 to the history count, where the count means that no history entry is
        /// selected and the input is blank.
        /// </summary>
        private int _consoleInputHistoryIndex;
        private string _configPath;
        private WPFCommonFiles.DataTypes.LuaScriptManager _ScriptManager;
        private bool _consoleInputEnabled = true;

        public string ConfigPath
        {
            get
            {
                return _configPath;
            }

            set
            {
                _configPath = value;
                // OpenSubKey gives null when the key does not exist, and the null-conditional then
                // leaves the existing history untouched.
                string[] consoleInputHistory = (string[])Registry.CurrentUser.OpenSubKey(_configPath)?.GetValue(NeverTranslateNS.NeverTranslateClass.NeverTranslate("LuaCache"));
                if (consoleInputHistory != null)
                {
                    _consoleInputHistory = consoleInputHistory.ToList();
                    // Points one past the newest entry, so the first ScrollInputUp shows the most
                    // recent command.
                    _consoleInputHistoryIndex = _consoleInputHistory.Count;
                }
            }
        }

        public string ConsoleInput
        {
            get { return _consoleInput; }
            set
            {
                _consoleInput = value;
                OnPropertyChanged("ConsoleInput");
            }
        }

        public bool ConsoleInputEnabled
        {
            get { return _consoleInputEnabled; }
            set
            {
                _consoleInputEnabled = value;
                OnPropertyChanged("ConsoleInputEnabled");
            }
        }

        public ObservableCollection<string> ConsoleOutput
        {
            get { return _consoleOutput; }
        }

        public void SetScriptExecutor(ILuaScriptExecutor scriptExecutor)
        {
            _ScriptManager = new WPFCommonFiles.DataTypes.LuaScriptManager(scriptExecutor);
            // CloseEnvironment calls CloseLuaEnvironment itself and then unsubscribes both
            // handlers subscribed here.
            _ScriptManager.AutoCloseLuaEnvironment = false;
            _ScriptManager.ScriptBatchExecutionCompleted += ScriptBatchExecutionCompletedHandler;
            _ScriptManager.ScriptExecutionCompleted += ScriptExecutionCompletedHandler;
        }

        public void CloseEnvironment()
        {
            if (_ScriptManager != null)
            {
                _ScriptManager.CloseLuaEnvironment();
                _ScriptManager.ScriptBatchExecutionCompleted -= ScriptBatchExecutionCompletedHandler;
                _ScriptManager.ScriptExecutionCompleted -= ScriptExecutionCompletedHandler;
            }

            if (!String.IsNullOrEmpty(ConfigPath) && _consoleInputHistory.Count > 0)
            {
                // The key is opened writable but not created, so when it is missing configKey is
                // null and nothing is saved.
                RegistryKey configKey = Registry.CurrentUser.OpenSubKey(ConfigPath, true);
                // With 25 entries this skips 15 and keeps entries 15 to 24; with 3 entries
                // Math.Max gives 0 and all 3 are kept.
                string[] lastTenInputs = _consoleInputHistory.Skip(Math.Max(0, _consoleInputHistory.Count - 10)).ToArray();
                configKey?.SetValue(NeverTranslateNS.NeverTranslateClass.NeverTranslate("LuaCache"), lastTenInputs, RegistryValueKind.MultiString);
            }
        }

        public void RunCommand()
        {
            ConsoleInputEnabled = false;
            ConsoleOutput.Add(ConsoleInput);
            // Every command is appended, including empty or repeated ones, and the index moves
            // back to the blank slot after the newest entry.
            _consoleInputHistory.Add(ConsoleInput);
            _consoleInputHistoryIndex = _consoleInputHistory.Count;
            if (_ScriptManager != null)
            {
                _ScriptManager.Process(ConsoleInput);
            }
            ConsoleInput = string.Empty;
            ConsoleInputEnabled = true;
        }

        public void ScrollInputUp()
        {
            _consoleInputHistoryIndex--;
            // With an empty history the index goes from 0 to -1 and is clamped back to 0, and no
            // input is set.
            if (_consoleInputHistoryIndex < 0) _consoleInputHistoryIndex = 0;
            if (_consoleInputHistory.Count > 0)
            {
                ConsoleInput = _consoleInputHistory[_consoleInputHistoryIndex];
            }
            
        }

        public void ScrollInputDown()
        {
            _consoleInputHistoryIndex++;
            // For history [a, b, c] at index 2, stepping down gives 3, which clears the input
            // instead of reading past the end.
            if (_consoleInputHistoryIndex >= _consoleInputHistory.Count)
            {
                _consoleInputHistoryIndex = _consoleInputHistory.Count;
                ConsoleInput = string.Empty;
            } 
            else if (_consoleInputHistory.Count > 0)
            {
                ConsoleInput = _consoleInputHistory[_consoleInputHistoryIndex];
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ScriptExecutionCompletedHandler(object sender, WPFCommonFiles.DataTypes.ScriptExecutionCompletedArgs e)
        {
            string ENDL = NeverTranslateNS.NeverTranslateClass.NeverTranslate("\n");
            string response = e.Response;
            if (response.EndsWith(ENDL))
            {
                // Removes one trailing character when the response ends with ENDL, so a trailing
                // line break does not show as an extra blank line in the output entry.
                response = response.Remove(response.Length - 1);
            }
            ConsoleOutput.Add(response);
        }

        private void ScriptBatchExecutionCompletedHandler(object sender, EventArgs e)
        {
            // Re-enables input after the manager reports the whole batch is done.
            ConsoleInputEnabled = true;
        }
    }
}
