using System;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.LoudnessNormalization.Modules
{
    /// <summary>
    /// The target loudness shown in a settings page: loaded from and written back to the store
    /// the module chose (the user preference or the open project) only when asked.
    /// </summary>
    public class TargetLoudnessModifierViewModel : ViewModelBase
    {
        private readonly Action<double> _setter;
        private readonly Func<double> _getter;
        private double _targetLoudness;

        public TargetLoudnessModifierViewModel(Action<double> setter, Func<double> getter)
        {
            _setter = setter ?? throw new ArgumentNullException(nameof(setter));
            _getter = getter ?? throw new ArgumentNullException(nameof(getter));
            LoadTargetLoudness();
        }

        public double TargetLoudness
        {
            get => _targetLoudness;
            set => SetProperty(ref _targetLoudness, value);
        }

        public void LoadTargetLoudness()
        {
            TargetLoudness = _getter();
        }

        public void UpdateTargetLoudness()
        {
            _setter(TargetLoudness);
        }
    }
}
