/*
 * Exposes the recovered-project decision to a view as two commands, both enabled only while the
 * recoverer reports a recovered project. Opening sets the recoverer's ShouldOpenRecoveredProject
 * flag and publishes the open-project event with an empty path. Deleting clears the autosave and
 * raises a property change so the commands re-evaluate. Because ShouldMakeProjectRecoveryDecision
 * reads HasRecoveredProject, the recoverer's startup check must have run before a view binds here.
 */
using System;
using System.Windows.Input;
using Prism.Events;
using WPFCommonFiles.Events;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Project
{
    public class ProjectRecoveryViewModel : ViewModelBase
    {
        private readonly IProjectRecoverer _projectRecoverer;
        private readonly IEventAggregator _eventAggregator;

        public ProjectRecoveryViewModel(IProjectRecoverer projectRecoverer, IEventAggregator eventAggregator)
        {
            _projectRecoverer = projectRecoverer ?? throw new ArgumentNullException(nameof(projectRecoverer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // Both commands share one can-execute rule and observe the same property name, the one
            // DeleteRecoveredProject raises after clearing the autosave.
            OpenRecoveredProjectCommand = new ActionCommand(OpenRecoveredProject, () => ShouldMakeProjectRecoveryDecision)
                .Observe(this, nameof(ShouldMakeProjectRecoveryDecision));

            DeleteRecoveredProjectCommand = new ActionCommand(DeleteRecoveredProject, () => ShouldMakeProjectRecoveryDecision)
                .Observe(this, nameof(ShouldMakeProjectRecoveryDecision));
        }

        public ICommand OpenRecoveredProjectCommand { get; }
        public bool ShouldMakeProjectRecoveryDecision => _projectRecoverer.HasRecoveredProject;

        private void OpenRecoveredProject()
        {
            // Setting the flag first means a later HandleRecoveredProject call opens the project
            // without prompting.
            _projectRecoverer.ShouldOpenRecoveredProject = true;
            _eventAggregator.GetEvent<OpenProjectFromHomeWindowEvent>().Publish(string.Empty);
        }

        public ICommand DeleteRecoveredProjectCommand { get; }

        private void DeleteRecoveredProject()
        {
            _projectRecoverer.DeleteRecoveredProject();
            OnPropertyChanged(nameof(ShouldMakeProjectRecoveryDecision));
        }
    }
}
