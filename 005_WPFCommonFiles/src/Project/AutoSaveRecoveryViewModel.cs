/*
 * A view model that lets the user open or discard an auto-saved project. Both commands are enabled
 * only while the recoverer reports a recoverable auto-save. Its bindings must not be read before
 * CheckForRecoverableAutoSave has run, because the recoverer throws in that case. Opening does not
 * load the project here; it sets ShouldOpenAutoSavedProject and publishes the open-project event.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Events;

namespace WPFCommonFiles.Project
{
    public class AutoSaveRecoveryViewModel : BindableBase
    {
        private readonly IAutoSaveRecoverer _autoSaveRecoverer;
        private readonly IEventAggregator _eventAggregator;
        private ICommand _openAutoSavedProjectCommand;
        private ICommand _discardAutoSavedProjectCommand;

        public AutoSaveRecoveryViewModel(IAutoSaveRecoverer autoSaveRecoverer, IEventAggregator eventAggregator)
        {
            _autoSaveRecoverer = autoSaveRecoverer ?? throw new ArgumentNullException(nameof(autoSaveRecoverer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public ICommand OpenAutoSavedProjectCommand
        {
            get
            {
                // The command is created on first access and then cached. ObservesProperty
                // re-checks CanExecute whenever ShouldMakeAutoSaveRecoveryDecision raises
                // PropertyChanged.
                return _openAutoSavedProjectCommand ??
                       (_openAutoSavedProjectCommand = new DelegateCommand(OpenAutoSavedProject, () => ShouldMakeAutoSaveRecoveryDecision)
                       .ObservesProperty(() => ShouldMakeAutoSaveRecoveryDecision));
            }
        }

        public bool ShouldMakeAutoSaveRecoveryDecision => _autoSaveRecoverer.HasRecoverableAutoSave;

        private void OpenAutoSavedProject()
        {
            // When HandleAutoSaveProject next runs, this flag makes it recover the project without
            // showing its prompt.
            _autoSaveRecoverer.ShouldOpenAutoSavedProject = true;
            _eventAggregator.GetEvent<OpenProjectFromHomeWindowEvent>().Publish(string.Empty);
        }

        public ICommand DiscardAutoSavedProjectCommand
        {
            get
            {
                return _discardAutoSavedProjectCommand ??
                    (_discardAutoSavedProjectCommand = new DelegateCommand(DiscardAutoSavedProject, () => ShouldMakeAutoSaveRecoveryDecision)
                    .ObservesProperty(() => ShouldMakeAutoSaveRecoveryDecision));
            }
        }

        private void DiscardAutoSavedProject()
        {
            _autoSaveRecoverer.DiscardAutoSavedProject();
            // Raising this re-checks CanExecute, so both commands are disabled once the save has
            // been discarded.
            RaisePropertyChanged(nameof(ShouldMakeAutoSaveRecoveryDecision));
        }
    }
}
