using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Lets features change the project's edit rate and the conversion preference through the
    /// engine's edit rate gate, whose highest supported frame rate is the high frame rate; the edit
    /// rates themselves come from the editor's edit rate view model.
    /// </summary>
    public class ProjectEditRateAppContext : IProjectEditRateAppContext
    {
        private readonly IProjectEditRateGate _projectEditRateGate;

        public ProjectEditRateAppContext(IProjectEditRateGate projectEditRateGate, IProjectEditRateViewModel projectEditRateViewModel)
        {
            _projectEditRateGate = projectEditRateGate ?? throw new ArgumentNullException(nameof(projectEditRateGate));
            ProjectEditRateViewModel = projectEditRateViewModel ?? throw new ArgumentNullException(nameof(projectEditRateViewModel));
        }

        public IProjectEditRateViewModel ProjectEditRateViewModel { get; }

        public int HighFrameRateRate => _projectEditRateGate.GetHighestSupportedFrameRate();

        public void ChangeProjectEditRate(double editRate)
        {
            _projectEditRateGate.ChangeProjectEditRate(editRate);
        }

        public EditingRateConversionTypes GetEditingRatePreference()
        {
            return _projectEditRateGate.GetEditingRatePreference();
        }

        public void SetEditingRatePreference(EditingRateConversionTypes editingRatePreference)
        {
            _projectEditRateGate.SetEditingRatePreference(editingRatePreference);
        }
    }
}
