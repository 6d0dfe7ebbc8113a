/*
 * Backs the preference toggle for automatic loudness normalization and stores it as a native
 * config value. LoadShouldApplyNormalization reads the stored value and assigns it through the
 * property setter. The setter writes back to native config only when the value actually changes.
 */
using InteropDependencies.Registry;
using System;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.LoudnessNormalization
{
    public class PreferencesAutoNormalizationModifierViewModel : ViewModelBase, IPreferencesAutoNormalizationModifierViewModel
    {
        private bool _shouldApplyNormalization;
        private readonly INativeConfigGate _nativeConfigGate;

        public PreferencesAutoNormalizationModifierViewModel(INativeConfigGate nativeConfigGate)
        {
            _nativeConfigGate = nativeConfigGate ?? throw new ArgumentNullException(nameof(nativeConfigGate));
        }

        public string Description => Resources.IDS_Auto_Normalize_Loudness;
        public string ToolTip => Resources.IDS_ToolTip_AutoNormalizeLoudness_Preference;

        public bool ShouldApplyNormalization
        {
            get => _shouldApplyNormalization;
            set
            {
                // SetProperty returns true only on a change, so assigning the current value, false
                // at start, skips both the notification and the write.
                if (SetProperty(ref _shouldApplyNormalization, value))
                {
                    _nativeConfigGate.SetNativeConfigBoolValue(NativeConfigType.DefaultAutoNormalizeLoudness, _shouldApplyNormalization);
                }
            }
        }
        
        public void LoadShouldApplyNormalization()
        {
            // Going through the setter means a loaded true is written straight back to native
            // config once, along with a change notification.
            ShouldApplyNormalization = _nativeConfigGate.GetNativeConfigBoolValue(NativeConfigType.DefaultAutoNormalizeLoudness);
        }
    }
}
