/*
 * Passes theme requests from the extensibility framework straight to the injected theme gate; the
 * constructor rejects a null gate, so ApplyTheme always has a gate to call.
 */
using System;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    public class ApplyThemeAppContext : IApplyThemeAppContext
    {
        private readonly IThemeGate _themeGate;

        public ApplyThemeAppContext(IThemeGate themeGate)
        {
            if (themeGate == null)
            {
                throw new ArgumentNullException(nameof(themeGate));
            }
            _themeGate = themeGate;
        }

        public void ApplyTheme(string theme)
        {
            _themeGate.ApplyTheme(theme);
        }
    }
}
