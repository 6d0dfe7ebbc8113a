/*
 * Wraps another command so that each Execute first signals a named analytics event through the app
 * context and then runs the wrapped command. CanExecute and CanExecuteChanged are passed through
 * from the wrapped command, so bound controls enable and disable just as they would for the inner
 * command.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;

namespace WPFCommonFiles.Analytics
{
    public class TrackedCommand : ICommand
    {
        readonly ICommand _command;
        readonly IAnalyticsAppContext _revulyticsAppContext;
        readonly string _eventToTrack;

        #region Constructors

        public TrackedCommand(IAnalyticsAppContext revulyticsAppContext, ICommand command, string eventToTrack)
        {
			// Debug.Assert only runs in debug builds. Release builds depend on the null checks in
			// CanExecute, Execute and HookUpCanExecute instead.
			Debug.Assert(revulyticsAppContext != null);
			Debug.Assert(command != null);

            _revulyticsAppContext = revulyticsAppContext;
            _command = command;
            _eventToTrack = eventToTrack;
            HookUpCanExecute();
        }

        #endregion

        #region Public Methods

		public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter)
        {
            if (_command == null)
            {
                return false;
            }
            return _command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // The event is signalled before the command runs, so it is recorded even if the
            // command then throws.
            _revulyticsAppContext?.SignalEvent(_eventToTrack);
            _command?.Execute(parameter);
        }

        #endregion

        #region Private Methods

        private void HookUpCanExecute()
        {
            if (_command != null)
            {
                _command.CanExecuteChanged += CanExecuteChangedHandler;
            }
        }

        private void CanExecuteChangedHandler(object sender, EventArgs e)
        {
            CanExecuteChanged?.Invoke(sender, e);
        }

        #endregion
    }
}
