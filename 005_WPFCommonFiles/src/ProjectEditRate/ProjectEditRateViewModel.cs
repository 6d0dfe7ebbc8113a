using System;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.Registry;

namespace WPFCommonFiles.ProjectEditRate
{
    /// <summary>
    /// The project's edit rate as the engine reports it, the default rate for new projects (the
    /// configuration's default project rate, as the project preferences read it) and the rates to
    /// choose from: the editor's project frame rates up to the highest the engine supports.
    /// </summary>
    public class ProjectEditRateViewModel : IProjectEditRateViewModel
    {
        /// <summary>
        /// The project frame rates the editor offers (the project settings list the same).
        /// </summary>
        private static readonly int[] _projectFrameRates = { 25, 30, 50, 60 };

        private readonly IProjectEditRateProvider _projectEditRateProvider;
        private readonly INativeConfigGate _nativeConfigGate;

        public ProjectEditRateViewModel(IProjectEditRateProvider projectEditRateProvider, INativeConfigGate nativeConfigGate, IProjectEditRateGate projectEditRateGate)
        {
            _projectEditRateProvider = projectEditRateProvider ?? throw new ArgumentNullException(nameof(projectEditRateProvider));
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
            if (projectEditRateGate == null)
            {
                throw new ArgumentNullException(nameof(projectEditRateGate));
            }

            _projectEditRateProvider.EditRateChanged += (sender, e) => EditRateChanged?.Invoke(this, e.OldEditRate, e.NewEditRate);
            var highestSupportedFrameRate = projectEditRateGate.GetHighestSupportedFrameRate();
            ProjectEditRateCollection = new ObservableCollection<ProjectEditRateChoice>(
                _projectFrameRates.Where(rate => rate <= highestSupportedFrameRate).Select(rate => new ProjectEditRateChoice(rate)));
        }

        public event EditRateChangedEventHandler EditRateChanged;

        public double EditRate => _projectEditRateProvider.EditRate;

        public double DefaultEditRate
        {
            get => _nativeConfigGate.GetNativeConfigIntValue(NativeConfigType.DefaultProjectRate);
            set => _nativeConfigGate.SetNativeConfigIntValue(NativeConfigType.DefaultProjectRate, (int)value);
        }

        public ObservableCollection<ProjectEditRateChoice> ProjectEditRateCollection { get; }
    }
}
