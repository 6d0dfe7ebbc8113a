/*
 * Provides the target loudness setting as a pluggable settings control that can edit either the
 * application-wide preference or the current project's value. GetFrameworkElement picks a getter
 * and setter pair for the chosen mode, builds a view model around them and remembers it.
 * UpdateProjectSetting and ReloadProjectSetting then act on that remembered view model, so one of
 * them may only run after GetFrameworkElement.
 */
using System;
using System.Windows;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Registry;
using INativeConfigGate = InteropDependencies.Registry.INativeConfigGate;
using NativeConfigType = InteropDependencies.Registry.NativeConfigType;

namespace WPFCommonFiles.LoudnessNormalization.Modules
{
    public class TargetLoudnessModifier : IProjectSettingExtenderModule, IFeatureModule
    {
        private readonly INativeConfigGate _nativeConfigGate;
        private readonly ILoudnessNormalizationAppContext _loudnessNormalizationAppContext;
        private TargetLoudnessModifierViewModel _targetLoudnessModifierViewModel;
        public TargetLoudnessModifier(INativeConfigGate nativeConfigGate, ILoudnessNormalizationAppContext loudnessNormalizationAppContext)
        {
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
            _loudnessNormalizationAppContext = loudnessNormalizationAppContext ?? throw new ArgumentNullException(nameof(loudnessNormalizationAppContext));
        }

        /// <summary>
        /// Preferences are read from and written to the native configuration, while project values
        /// go through the loudness normalization app context. The view model only receives the
        /// delegates, so one view model type serves both modes.
        /// </summary>
        public TargetLoudnessModifierViewModel GetViewModelForElement(bool isEditingPreferences)
        {
            Action<double> setter;
            Func<double> getter;
            if (isEditingPreferences)
            {
                setter = SetTargetLoudnessPreference;
                getter = GetTargetLoudnessPreference;
            }
            else
            {
                setter = SetTargetLoudnessForProject;
                getter = GetTargetLoudnessFromProject;
            }

            return new TargetLoudnessModifierViewModel(setter, getter);
        }

        public FrameworkElement GetFrameworkElement(bool isEditingPreferences)
        {
            // Overwrites the view model from any earlier call, so later Update and Reload calls
            // act on the control that was created last.
            _targetLoudnessModifierViewModel = GetViewModelForElement(isEditingPreferences);

            var control = new TargetLoudnessModifierControl
            {
                DataContext = _targetLoudnessModifierViewModel
            };

            return control;
        }

        public void UpdateProjectSetting()
        {
            // Throws if GetFrameworkElement has not been called, since
            // _targetLoudnessModifierViewModel is only assigned there.
            _targetLoudnessModifierViewModel.UpdateTargetLoudness();
        }

        public void ReloadProjectSetting()
        {
            // Acts on the same remembered view model as UpdateProjectSetting and has the same
            // requirement that GetFrameworkElement ran first.
            _targetLoudnessModifierViewModel.LoadTargetLoudness();
        }

        private double GetTargetLoudnessPreference()
        {
            return _nativeConfigGate.GetNativeConfigDoubleValue(NativeConfigType.TargetLoudnessPreference);
        }

        private void SetTargetLoudnessPreference(double targetLoudness)
        {
            _nativeConfigGate.SetNativeConfigDoubleValue(NativeConfigType.TargetLoudnessPreference, targetLoudness);
        }

        private double GetTargetLoudnessFromProject()
        {
            return _loudnessNormalizationAppContext.GetProjectTargetLoudness();
        }

        private void SetTargetLoudnessForProject(double targetLoudness)
        {
            _loudnessNormalizationAppContext.SetProjectTargetLoudness(targetLoudness);
        }
    }
}
